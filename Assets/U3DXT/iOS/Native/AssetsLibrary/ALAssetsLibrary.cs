/*
 * Wraps a native ALAssetsLibrary object, identified by the Uuid string it inherits, so Unity code
 * can save images to the saved photos album. Each write method sends three things to a native
 * function: the image's handle, the metadata dictionary serialized by _Serializer, and a key
 * string from _CallbackCache._Add. When the result arrives, the matching static callback receives
 * the registered delegate. It turns the returned handle strings into NSURL and NSError wrappers
 * through _ObjectCache and calls that delegate. The static constructor runs CoreXT._Init before
 * the type is first used.
 */
using System;
using U3DXT.iOS.Native.CoreFoundation;
using U3DXT.iOS.Native.CoreGraphics;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.AssetsLibrary
{
    public class ALAssetsLibrary : Foundation.NSObject
    {
        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern void UP_ALAssetsLibrary_writeImageDataToSavedPhotosAlbum_metadata_completionBlock_(String objUuid, String imageData, String metadata, String completionBlock);
        /// <summary>
        /// A null image or a null completion block is sent as an empty string. With no block, no
        /// callback is registered and no result reaches managed code.
        /// </summary>
        public virtual void WriteImageDataToSavedPhotosAlbum(Foundation.NSData imageData, System.Collections.Generic.Dictionary<object, object> metadata, Action<Foundation.NSURL, Foundation.NSError> completionBlock) {
            UP_ALAssetsLibrary_writeImageDataToSavedPhotosAlbum_metadata_completionBlock_(Uuid, (imageData == null) ? "" : imageData.Uuid, _Serializer._Serialize(metadata), (completionBlock == null) ? "" : _CallbackCache._Add(_writeImageDataToSavedPhotosAlbum_metadata_completionBlock__completionBlock_callback, completionBlock, Uuid, true));
        }
        /// <summary>
        /// The native result arrives as a dictionary keyed by "assetURL" and "error". Each value is
        /// a handle string that _ObjectCache._Create wraps. The delegate always gets both, so the
        /// caller has to inspect the error itself.
        /// </summary>
        private static object _writeImageDataToSavedPhotosAlbum_metadata_completionBlock__completionBlock_callback(Delegate _callbackGeneric, System.Collections.Generic.Dictionary<string, object> args) {
            var _callback = _callbackGeneric as Action<Foundation.NSURL, Foundation.NSError>;
            var assetURL = _ObjectCache._Create(typeof(Foundation.NSURL), args["assetURL"] as string) as Foundation.NSURL;
            var error = _ObjectCache._Create(typeof(Foundation.NSError), args["error"] as string) as Foundation.NSError;

            _callback(assetURL, error);
            return null;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern void UP_ALAssetsLibrary_writeImageToSavedPhotosAlbum_metadata_completionBlock_(String objUuid, String imageRef, String metadata, String completionBlock);
        /// <summary>
        /// Follows the same flow as WriteImageDataToSavedPhotosAlbum, but the image is sent as a
        /// CGImage handle, for example one made by CGImage.FromTexture2D.
        /// </summary>
        public virtual void WriteImageToSavedPhotosAlbum(CGImage imageRef, System.Collections.Generic.Dictionary<object, object> metadata, Action<Foundation.NSURL, Foundation.NSError> completionBlock) {
            UP_ALAssetsLibrary_writeImageToSavedPhotosAlbum_metadata_completionBlock_(Uuid, (imageRef == null) ? "" : imageRef.Uuid, _Serializer._Serialize(metadata), (completionBlock == null) ? "" : _CallbackCache._Add(_writeImageToSavedPhotosAlbum_metadata_completionBlock__completionBlock_callback, completionBlock, Uuid, true));
        }
        private static object _writeImageToSavedPhotosAlbum_metadata_completionBlock__completionBlock_callback(Delegate _callbackGeneric, System.Collections.Generic.Dictionary<string, object> args) {
            var _callback = _callbackGeneric as Action<Foundation.NSURL, Foundation.NSError>;
            var assetURL = _ObjectCache._Create(typeof(Foundation.NSURL), args["assetURL"] as string) as Foundation.NSURL;
            var error = _ObjectCache._Create(typeof(Foundation.NSError), args["error"] as string) as Foundation.NSError;

            _callback(assetURL, error);
            return null;
        }

        public ALAssetsLibrary(_IosBaseClass._NewHelper helper) : base(helper) { }

        public ALAssetsLibrary(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("ALAssetsLibrary", uuid); }

        /// <summary>
        /// If native allocation returns null or an empty string, _Init is skipped and _uuid stays
        /// null.
        /// </summary>
        public ALAssetsLibrary() : base(_newHelper) {
            var _uuid = _IosBaseClass.UP_NSObject_alloc_init("ALAssetsLibrary");
            if(_uuid != null && _uuid.Length > 0) _Init("ALAssetsLibrary", _uuid);
            else this._uuid = null;
        }

        static ALAssetsLibrary() {
            U3DXT.Core.CoreXT._Init();
        }

        public static bool InstancesRespondToSelector(string selectorName) {
            return Foundation.NSObject.UP_NSObject_instancesRespondToSelector("ALAssetsLibrary", selectorName);
        }

        public static bool ClassExists {
            get {
                return InstancesRespondToSelector("init");
            }
        }
    }
}
