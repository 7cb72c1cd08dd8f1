/*
 * Keeps one live wrapper per native uuid and delays native release. _Create returns the cached
 * wrapper for a uuid or builds one by reflection; the new wrapper adds itself through _Init and
 * _Add. Wrapper finalizers call _Remove, which queues the uuid, and _Gc later disposes each queued
 * uuid that has not been wrapped again. _Init registers _RemoveCallback so the native side can
 * drop the callbacks owned by a uuid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;

using UnityEngine;

using U3DXT.Core;
using U3DXT.Utils;

namespace U3DXT.iOS.Native.Internals
{
    //  keeps track of all native objects allocated from c# so that the object is only allocated once per c# no matter
    //  how many times it's queried from the native code
    public class _ObjectCache
    {
        public delegate void RemoveCallback(
            string uuid);

        /// <summary>
        /// Holds weak references, so the cache alone never keeps a wrapper alive.
        /// </summary>
        private static Dictionary<string, WeakReference> _nativeObjs = new Dictionary<string, WeakReference> ();
        //  native objects are not disposed right away; they are collected here and disposed in _Gc
        private static List<string> _deletingUuids = new List<string>();
        /// <summary>
        /// These are the parameter types of the public constructor that every wrapper type passed
        /// to _Create must declare.
        /// </summary>
        private static Type[] s_constructorTypes = new Type[] { typeof(_IosBaseClass._NewHelper), typeof(string) };

        internal _ObjectCache()
        {
        }

        [DllImport ("__Internal")]
        private static extern void UP_initObjectCache(
            RemoveCallback removeCallback);

        internal static void _Init()
        {
            UP_initObjectCache(_RemoveCallback);
        }

        [MonoPInvokeCallback (typeof(RemoveCallback))]
        public static void _RemoveCallback(
            string uuid)
        {
            _CallbackCache._RemoveByOwner(uuid);
        }

        internal static void _Add(
            string uuid,
            _IosBaseClass obj)
        {
            lock(_nativeObjs)
            {
                _nativeObjs[uuid] = new WeakReference(obj);
            }
        }

        internal static _IosBaseClass _Get(
            string uuid)
        {
            lock(_nativeObjs)
            {
                WeakReference weakRef = null;
                // An entry whose wrapper was collected reads as missing here, but it stays in the
                // map until _Remove.
                if(_nativeObjs.TryGetValue(uuid, out weakRef) && weakRef.IsAlive)
                {
                    return weakRef.Target as _IosBaseClass;
                }
                else
                {
                    return null;
                }
            }
        }

        public static _IosBaseClass _Create(
            Type type,
            string uuid)
        {
            lock(_nativeObjs)
            {
                // C# locks are reentrant, so the nested locks taken in _Get, and in _Add through
                // the constructor's _Init, do not block this thread.
                if(uuid == null || uuid.Length == 0)
                {
                    return null;
                }
                else
                {
                    _IosBaseClass obj = _Get(uuid);
                    if(obj != null)
                    {
                        return obj;
                    }
                    else
                    {
                        // Trace: the first call for a uuid finds nothing and invokes the (helper,
                        // uuid) constructor, which registers the wrapper; a second call for the
                        // same uuid gets that same wrapper from _Get. GetConstructor returns null
                        // if the type lacks that public constructor.
                        ConstructorInfo constructor = type.GetConstructor(s_constructorTypes);
                        var newObj = constructor.Invoke(new object[]{ _IosBaseClass._newHelper, uuid }) as _IosBaseClass;
                        return newObj;
                    }
                }
            }
        }

        public static void _Remove(
            string uuid)
        {
            if(uuid != null)
            {
                lock(_nativeObjs)
                {
                    //  another wrapper of the same native object may still live under this uuid: it keeps the object
                    if(_Get(uuid) == null)
                    {
                        _deletingUuids.Add(uuid);
                        _nativeObjs.Remove(uuid);
                    }
                }
            }
        }
        
        internal static void _Gc()
        {
            lock(_nativeObjs)
            {
                if(_deletingUuids.Count > 0)
                {
                    foreach(var uuid in _deletingUuids)
                    {
                        // A uuid wrapped again since it was queued is skipped. Errors from the
                        // native dispose are swallowed so one failure does not stop the rest, and
                        // the queue is cleared either way.
                        if(_Get(uuid) == null)
                        {
                            try
                            {
                                UP_disposeObject(uuid);
                            }
                            catch(Exception)
                            {
                            }
                        }
                    }

                    _deletingUuids.Clear();
                }
            }
        }
    
        [DllImport ("__Internal")]
        private static extern void UP_disposeObject(
            string uuid);
    
        public static void _SetDebugOn(bool value)
        {
            UP_setDebugOn(value);
        }

        [DllImport ("__Internal")]
        private static extern void UP_setDebugOn(
            bool value);
    }
}
