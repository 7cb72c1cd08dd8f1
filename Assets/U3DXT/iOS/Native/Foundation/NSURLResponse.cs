/*
 * Wraps a native NSURLResponse object, named by the uuid string the native side returns, and
 * forwards each query to an exported native function keyed by that uuid. Wrappers come either from
 * the allocating constructors, which register themselves through _Init, or from
 * _ObjectCache._Create, which calls the (helper, uuid) constructor by reflection for objects the
 * native side already holds. Object results such as URL go back through the cache, so one native
 * object maps to one live wrapper.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

using UnityEngine;

using U3DXT.iOS.Native.Internals;
using U3DXT.Core;
using U3DXT.Utils;

namespace U3DXT.iOS.Native.Foundation
{
    public class NSURLResponse : NSObject
    {
        #region constructors
        
        /// <summary>
        /// Runs only the base constructor, so _uuid stays unset. The base throws unless helper is
        /// the shared _newHelper and CoreXT reports a device.
        /// </summary>
        public NSURLResponse(
            _IosBaseClass._NewHelper helper)
            : base(helper)
        {
        }
        
        /// <summary>
        /// This exact (_NewHelper, string) signature must stay, because _ObjectCache._Create looks
        /// it up by reflection to wrap a uuid the native side already holds.
        /// </summary>
        public NSURLResponse(
            _IosBaseClass._NewHelper helper,
            string uuid) : base(helper)
        {
            _Init("NSURLResponse", uuid);
        }
        
        public NSURLResponse() : base(_IosBaseClass._newHelper)
        {
            // A null or empty uuid means native allocation gave nothing; the wrapper then stays
            // out of the cache and its Uuid is null.
            string uuid = UP_NSObject_alloc_init("NSURLResponse");
            if(uuid != null && uuid.Length > 0)
            {
                _Init("NSURLResponse", uuid);
            }
            else
            {
                _uuid = null;
            }
        }
        
        /// <summary>
        /// A null URL is sent as an empty uuid string. length is passed as int, while
        /// ExpectedContentLength reads the value back as long.
        /// </summary>
        public NSURLResponse(
            NSURL URL,
            string MIMEType,
            int length,
            string name)
            : base(_IosBaseClass._newHelper)
        {
            string uuid = UP_NSURLResponse_alloc_initWithURL_MIMEType_expectedContentLength_textEncodingName_(
                "NSURLResponse",
                URL == null ? "" : URL.Uuid,
                MIMEType,
                length,
                name);
            if(uuid != null && uuid.Length > 0)
            {
                _Init("NSURLResponse", uuid);
            }
            else
            {
                _uuid = null;
            }
        }
        
        /// <summary>
        /// headerFields crosses to native code as a string from _Serializer. A null or empty uuid
        /// in return is handled as in the other allocating constructors: the wrapper stays uncached
        /// with a null Uuid.
        /// </summary>
        public NSURLResponse(
            NSURL url,
            int statusCode,
            string HTTPVersion,
            Dictionary<object, object> headerFields)
            : base(_IosBaseClass._newHelper)
        {
            string uuid = UP_NSURLResponse_alloc_initWithURL_statusCode_HTTPVersion_headerFields_(
                "NSURLResponse",
                url == null ? "" : url.Uuid,
                statusCode,
                HTTPVersion,
                _Serializer._Serialize(headerFields));
            if(uuid != null && uuid.Length > 0)
            {
                _Init("NSURLResponse", uuid);
            }
            else
            {
                _uuid = null;
            }
        }
        
        #endregion
        
        [DllImport("__Internal")]
        protected static extern string UP_NSURLResponse_alloc_initWithURL_MIMEType_expectedContentLength_textEncodingName_(
            string className,
            string URL,
            string MIMEType,
            int length,
            string name);

        [DllImport("__Internal")]
        protected static extern string UP_NSURLResponse_alloc_initWithURL_statusCode_HTTPVersion_headerFields_(
            string className,
            string url,
            int statusCode,
            string HTTPVersion,
            string headerFields);

        [DllImport("__Internal")]
        protected static extern long UP_NSURLResponse_expectedContentLength(
            string objUuid);

        [DllImport("__Internal")]
        protected static extern string UP_NSURLResponse_MIMEType(
            string objUuid);

        [DllImport("__Internal")]
        protected static extern string UP_NSURLResponse_suggestedFilename(
            string objUuid);

        [DllImport("__Internal")]
        protected static extern string UP_NSURLResponse_textEncodingName(
            string objUuid);

        [DllImport("__Internal")]
        protected static extern string UP_NSURLResponse_URL(
            string objUuid);
        
        #region utility methods
        
        /// <summary>
        /// Runs CoreXT._Init once, before the first instance is made or any static member of this
        /// class is used.
        /// </summary>
        static NSURLResponse()
        {
            CoreXT._Init();
        }
        
        public static bool InstancesRespondToSelector(
            string selectorName)
        {
            return UP_NSObject_instancesRespondToSelector("NSURLResponse", selectorName);
        }

        /// <summary>
        /// True when instances of the native class answer the init selector, which serves as a test
        /// that the class is present at runtime.
        /// </summary>
        public static bool ClassExists
        {
            get { return InstancesRespondToSelector("init"); }
        }

        #endregion
        
        #region instance methods
        
        //  long long expectedContentLength()
        public virtual long ExpectedContentLength()
        {
            return UP_NSURLResponse_expectedContentLength(Uuid);
        }
        
        //  NSString* MIMEType()
        public virtual string MIMEType()
        {
            return UP_NSURLResponse_MIMEType(Uuid);
        }
        
        //  NSString* suggestedFilename()
        public virtual string SuggestedFilename()
        {
            return UP_NSURLResponse_suggestedFilename(Uuid);
        }
        
        //  NSString* textEncodingName()
        public virtual string TextEncodingName()
        {
            return UP_NSURLResponse_textEncodingName(Uuid);
        }
        
        //  NSURL* URL()
        public virtual NSURL URL()
        {
            // A null or empty uuid gives null; otherwise the cache returns the live wrapper for
            // that uuid or builds an NSURL around it.
            string uuid = UP_NSURLResponse_URL(Uuid);
            return _ObjectCache._Create(typeof(NSURL), uuid) as NSURL;
        }
        
        #endregion
    }
}
