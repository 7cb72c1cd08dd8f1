/*
 * Moves pixels between Unity textures and native CGImage objects referenced by Uuid. The factory
 * methods read Color32 pixels and hand them, with the width and height, to native code, which
 * returns a handle. ToTexture2D and CopyToTexture2D go the other way: they size a buffer from
 * GetWidth and GetHeight and let native code fill it.
 */
using System;
using UnityEngine;
using U3DXT.iOS.Native.CoreFoundation;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.CoreGraphics
{
    public class CGImage : CFType
    {
        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern String UP_CGImage_fromTexture2D(Color32[] data, int width, int height);
        /// <summary>
        /// Returns null for a null texture, or when native code returns a null or empty handle.
        /// Unity's GetPixels32 requires the texture to be readable.
        /// </summary>
        public static CGImage FromTexture2D(Texture2D texture) {
            if(texture == null) return null;

            Color32[] data = texture.GetPixels32();
            String uuid = UP_CGImage_fromTexture2D(data, texture.width, texture.height);

            if(uuid != null && uuid.Length > 0) {
                return new CGImage(_newHelper, uuid);
            }

            return null;
        }

        /// <summary>
        /// Uses the same native conversion as FromTexture2D, fed with the pixels of the webcam's
        /// current frame.
        /// </summary>
        public static CGImage FromWebCamTexture(WebCamTexture texture) {
            if(texture == null) return null;

            Color32[] data = texture.GetPixels32();
            String uuid = UP_CGImage_fromTexture2D(data, texture.width, texture.height);

            if(uuid != null && uuid.Length > 0) {
                return new CGImage(_newHelper, uuid);
            }

            return null;
        }

        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern bool UP_CGImage_toTexture2D(String image, Color32[] data, int width, int height);
        /// <summary>
        /// Allocates a texture the size of the image. If the copy fails, that texture is destroyed
        /// so it is not left behind, and null is returned.
        /// </summary>
        public Texture2D ToTexture2D() {
            int width = (int)GetWidth();
            int height = (int)GetHeight();

            Texture2D texture = new Texture2D(width, height);
            if(CopyToTexture2D(texture)) {
                return texture;
            }

            UnityEngine.Object.Destroy(texture);
            return null;
        }

        /// <summary>
        /// Returns false without touching the texture when its size differs from the image. For a
        /// 640 by 480 image the buffer holds 307,200 Color32 values, which native code fills. Only
        /// when the native call succeeds are the pixels written and uploaded with Apply.
        /// </summary>
        public bool CopyToTexture2D(Texture2D texture) {
            if(texture == null) return false;

            int width = (int)GetWidth();
            int height = (int)GetHeight();

            if(texture.width != width || texture.height != height) return false;

            Color32[] data = new Color32[width * height];

            if(UP_CGImage_toTexture2D(Uuid, data, width, height)) {
                texture.SetPixels32(data);
                texture.Apply();
                return true;
            }

            return false;
        }


        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern UInt32 UP_CGImage_CGImageGetHeight(String image);
        public uint GetHeight() {
            return UP_CGImage_CGImageGetHeight(Uuid);
        }
            
        [System.Runtime.InteropServices.DllImport("__Internal")]
        protected static extern UInt32 UP_CGImage_CGImageGetWidth(String image);
        public uint GetWidth() {
            return UP_CGImage_CGImageGetWidth(Uuid);
        }

        public CGImage(_IosBaseClass._NewHelper helper) : base(helper) { }

        public CGImage(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("CGImage", uuid); }

        static CGImage() {
            U3DXT.Core.CoreXT._Init();
        }
    }
}
