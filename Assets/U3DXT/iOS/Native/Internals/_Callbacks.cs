/*
 * Lets native code call managed delegates by id. _Init registers three static entry points with
 * the native side. _Add stores a delegate with a helper and returns a fresh id for native code to
 * use. When native code calls _Callback with that id and a JSON argument string, the helper
 * unpacks the arguments and invokes the delegate. An entry is removed after one-time use, after
 * its delegate is collected, through _Remove, or together with its owner's other entries through
 * _RemoveByOwner, which the object cache triggers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using UnityEngine;

using U3DXT.Core;
using U3DXT.Utils;

namespace U3DXT.iOS.Native.Internals
{
    public class _CallbackCache
    {
        public delegate object HelperDelegate(
            Delegate callback,
            Dictionary<string, object> args);
        public delegate void DebugCallback(
            string str);
        public delegate string CallbackCallback(
            string callbackId,
            string args);
        public delegate void ExceptionCallback(
            string str);

        /// <summary>
        /// Maps an id to its entry. An entry may hold its delegate only weakly; for owned
        /// callbacks, _callbacksByOwner keeps the strong reference.
        /// </summary>
        private static Dictionary<string, _CallbackEntry> _callbacksById = new Dictionary<string, _CallbackEntry>();
        private static Dictionary<string, Dictionary<string, Delegate>> _callbacksByOwner = new Dictionary<string, Dictionary<string, Delegate>>();

        [DllImport("__Internal")]
        private static extern void UP_initCallbackCache(
            DebugCallback debugCallback,
            CallbackCallback callbackCallback,
            ExceptionCallback exceptionCallback);

        internal static void _Init()
        {
            UP_initCallbackCache(_DebugLog, _Callback, _ThrowException);
        }
        
        //  will be called by the native global callback cache when an exception is encountered
        [MonoPInvokeCallback(typeof(ExceptionCallback))]
        public static void _ThrowException(
            string str)
        {
            Debug.Log("exception: " + str);
            throw new U3DXTException(str);
        }

        //  will be called by the native global callback cache when a debug message needs to be logged
        [MonoPInvokeCallback(typeof(DebugCallback))]
        public static void _DebugLog(
            string str)
        {
            Debug.Log(str);
        }

        //  will be called by the native global callback cache
        [MonoPInvokeCallback(typeof(CallbackCallback))]
        public static string _Callback(
            string callbackId,
            string argsJson)
        {
            string result = null;
            _CallbackEntry cbInfo = _Get(callbackId);
            if(cbInfo != null)
            {
                // The stored value is either the delegate itself or a WeakReference to it. Once
                // the weak target is collected, IsAlive is false and the WeakReference object
                // itself is cast to Delegate, giving null, so the entry is logged and removed
                // below.
                WeakReference weakRef = cbInfo._callback as WeakReference;
                Delegate callback = ((weakRef != null && weakRef.IsAlive) ? weakRef.Target : cbInfo._callback) as Delegate;

                if(callback != null)
                {
                    // JSON text that is not an object yields null args, which the helper receives
                    // unchanged. A helper result that is not a string yields null.
                    Dictionary<string, object> args = Json.Deserialize(argsJson) as Dictionary<string, object>;
                    result = cbInfo._helper(callback, args) as string;
                }
                else
                {
                    Debug.Log("no callback: " + callbackId);
                }

                // An owned callback that is not one-time stays registered after a call until it is
                // removed explicitly or with its owner.
                if(cbInfo._oneTime || callback == null)
                {
                    _Remove(callbackId);
                }
            }
            else
            {
                Debug.Log("no callback entry: " + callbackId);
            }
            return result;
        }

        public static string _Add(
            HelperDelegate helper,
            Delegate callback,
            string ownerUuid,
            bool oneTime)
        {
            // Nothing is registered for a null delegate, and an empty id is returned.
            if(callback == null)
            {
                return "";
            }

            _CallbackEntry cbInfo = new _CallbackEntry();
            cbInfo._uuid = UUID.Generate();
            cbInfo._helper = helper;
            cbInfo._ownerUuid = ownerUuid;
            cbInfo._oneTime = oneTime;
            // An unowned callback that is not one-time is held only weakly, so the caller must
            // keep its own reference for the callback to fire.
            if(ownerUuid == null && oneTime)
            {
                //	a one time callback without an owner is held by nothing else,
                //	so it cant be weak
                cbInfo._callback = callback;
            }
            else
            {
                //	in all other cases, we keep a weak ref to the callback
                cbInfo._callback = new WeakReference(callback);
            }
            
            _callbacksById[cbInfo._uuid] = cbInfo;
            
            // The owner map holds the delegate strongly, so an owned callback stays alive, even
            // when its entry holds it weakly, until _Remove or _RemoveByOwner drops it.
            if(ownerUuid != null)
            {
                Dictionary<string, Delegate> delegateDct = null;
                _callbacksByOwner.TryGetValue(ownerUuid, out delegateDct);
                if(delegateDct == null)
                {
                    delegateDct = new Dictionary<string, Delegate>();
                    _callbacksByOwner[ownerUuid] = delegateDct;
                }

                delegateDct[cbInfo._uuid] = callback;
            }
            
            return cbInfo._uuid;
        }
        
        public static void _Remove(
            string callbackId)
        {
            _CallbackEntry cbInfo = null;
            // An unknown id does nothing. The owner's inner map stays in place even when it
            // becomes empty.
            _callbacksById.TryGetValue(callbackId, out cbInfo);
            if(cbInfo != null)
            {
                _callbacksById.Remove(callbackId);
                if(cbInfo._ownerUuid != null)
                {
                    Dictionary<string, Delegate> delegateDct = null;
                    _callbacksByOwner.TryGetValue(cbInfo._ownerUuid, out delegateDct);
                    if(delegateDct != null)
                    {
                        delegateDct.Remove(callbackId);
                    }
                }
            }
        }

        internal static void _RemoveByOwner(
            string ownerUuid)
        {
            Dictionary<string, Delegate> delegateDct = null;
            _callbacksByOwner.TryGetValue(ownerUuid, out delegateDct);
            if(delegateDct != null)
            {
                // Removes every entry this owner registered from the id map, then removes the
                // owner's map; an unknown owner does nothing.
                foreach(var kvp in delegateDct)
                {
                    _callbacksById.Remove(kvp.Key);
                }

                _callbacksByOwner.Remove(ownerUuid);
            }
        }

        public static _CallbackEntry _Get(
            string callbackId)
        {
            _CallbackEntry cbInfo = null;
            _callbacksById.TryGetValue(callbackId, out cbInfo);
            return cbInfo;
        }
    }
    
    /// <summary>
    /// _callback holds a Delegate or a WeakReference to one, as chosen in _Add. _ownerUuid is null
    /// for unowned callbacks.
    /// </summary>
    public class _CallbackEntry
    {
        public string _uuid = "";
        public bool _oneTime = false;
        public _CallbackCache.HelperDelegate _helper = null;
        public object _callback = null;
        public string _ownerUuid = null;
    }
}
