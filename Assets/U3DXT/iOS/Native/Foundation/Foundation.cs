using System;
using UnityEngine;

using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

using U3DXT.Core;
using U3DXT.Utils;
using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;
namespace U3DXT.iOS.Native.Foundation
{
	public class
	NSNotification
	:
		NSObject
	{
		[DllImport("__Internal", EntryPoint="UP_NSNotification_notificationWithName_object_")]
		protected static extern string UP_NSNotification_notificationWithName_object_(
			string aName, string anObject);
		[DllImport("__Internal", EntryPoint="UP_NSNotification_notificationWithName_object_userInfo_")]
		protected static extern string UP_NSNotification_notificationWithName_object_userInfo_(
			string aName, string anObject, string aUserInfo);
		[DllImport("__Internal", EntryPoint="UP_NSNotification_name")]
		protected static extern string UP_NSNotification_name(
			string objUuid);
		[DllImport("__Internal", EntryPoint="UP_NSNotification_object")]
		protected static extern string UP_NSNotification_object(
			string objUuid);
		[DllImport("__Internal", EntryPoint="UP_NSNotification_userInfo")]
		protected static extern string UP_NSNotification_userInfo(
			string objUuid);
		
		public
		NSNotification(_IosBaseClass._NewHelper helper)
		:
		base(helper)
		{

		}
		
		public
		NSNotification(_IosBaseClass._NewHelper helper, string uuid)
		:
		base(helper)
		{
			_Init("NSNotification", uuid);
		}
		
		public
		NSNotification()
		:
		base(_IosBaseClass._newHelper)
		{
			string uuid = _IosBaseClass.UP_NSObject_alloc_init("NSNotification");
			if (uuid != null && uuid.Length > 0) {
				_Init("NSNotification", uuid);
			} else {
				_uuid = null;
				#if DEBUG
				Debug.LogWarning("NSNotification._init: failed to initialize object");
				#endif
			}
		}

		static
		NSNotification()
		{
			CoreXT._Init();
		}

		new public static bool
		InstancesRespondToSelector(string selectorName)
		{
			return NSObject.UP_NSObject_instancesRespondToSelector("NSNotification", selectorName);
		}

		new public static bool
		ClassExists
		{
			get {
				return NSNotification.InstancesRespondToSelector("init");
			}
		}
		
		public static NSNotification
		Notification(string aName, object anObject)
		{
			string jr;
			jr = UP_NSNotification_notificationWithName_object_(
				aName,
				_Serializer._Serialize(anObject));
			NSNotification r = _ObjectCache._Create(typeof(NSNotification), jr) as NSNotification;
			return r;
		}
		
		public static NSNotification
		Notification(string aName, object anObject, Dictionary<object, object> aUserInfo)
		{
			string jr;
			jr = UP_NSNotification_notificationWithName_object_userInfo_(
				aName,
				_Serializer._Serialize(anObject),
				_Serializer._Serialize(aUserInfo));
			NSNotification r = _ObjectCache._Create(typeof(NSNotification), jr) as NSNotification;
			return r;
		}
		
		public virtual string
		Name()
		{
			string jr = UP_NSNotification_name(Uuid);
			return jr;
		}
		
		public virtual object
		Object()
		{
			string jr = UP_NSNotification_object(Uuid);
			object r = _Serializer._Deserialize(jr);
			return r;
		}
		
		public virtual Dictionary<object, object>
		UserInfo()
		{
			string jr = UP_NSNotification_userInfo(Uuid);
			Dictionary<object, object> r = _Serializer._Deserialize(jr) as Dictionary<object, object>;
			return r;
		}
	}
}
namespace U3DXT.iOS.Native.Foundation
{
	public class
	NSNotificationCenter
	:
		NSObject
	{
		[DllImport("__Internal", EntryPoint="UP_NSNotificationCenter_addObserverForName_object_queue_usingBlock_")]
		protected static extern string UP_NSNotificationCenter_addObserverForName_object_queue_usingBlock_(
			string objUuid, string name, string obj, string queue, string block);
		[DllImport("__Internal", EntryPoint="UP_NSNotificationCenter_removeObserver_")]
		protected static extern void UP_NSNotificationCenter_removeObserver_(
			string objUuid, string observer);
		[DllImport("__Internal", EntryPoint="UP_NSNotificationCenter_defaultCenter")]
		protected static extern string UP_NSNotificationCenter_defaultCenter();
		[DllImport("__Internal", EntryPoint="UP_NSNotificationCenter_postNotification_")]
		protected static extern void UP_NSNotificationCenter_postNotification_(
			string objUuid, string notification);
		[DllImport("__Internal", EntryPoint="UP_NSNotificationCenter_postNotificationName_object_")]
		protected static extern void UP_NSNotificationCenter_postNotificationName_object_(
			string objUuid, string aName, string anObject);
		[DllImport("__Internal", EntryPoint="UP_NSNotificationCenter_postNotificationName_object_userInfo_")]
		protected static extern void UP_NSNotificationCenter_postNotificationName_object_userInfo_(
			string objUuid, string aName, string anObject, string aUserInfo);
		
		public
		NSNotificationCenter(_IosBaseClass._NewHelper helper)
		:
		base(helper)
		{

		}
		
		public
		NSNotificationCenter(_IosBaseClass._NewHelper helper, string uuid)
		:
		base(helper)
		{
			_Init("NSNotificationCenter", uuid);
		}
		
		public
		NSNotificationCenter()
		:
		base(_IosBaseClass._newHelper)
		{
			string uuid = _IosBaseClass.UP_NSObject_alloc_init("NSNotificationCenter");
			if (uuid != null && uuid.Length > 0) {
				_Init("NSNotificationCenter", uuid);
			} else {
				_uuid = null;
				#if DEBUG
				Debug.LogWarning("NSNotificationCenter._init: failed to initialize object");
				#endif
			}
		}

		static
		NSNotificationCenter()
		{
			CoreXT._Init();
		}

		new public static bool
		InstancesRespondToSelector(string selectorName)
		{
			return NSObject.UP_NSObject_instancesRespondToSelector("NSNotificationCenter", selectorName);
		}

		new public static bool
		ClassExists
		{
			get {
				return NSNotificationCenter.InstancesRespondToSelector("init");
			}
		}
		
		public static NSNotificationCenter
		DefaultCenter()
		{
			string jr;
			jr = UP_NSNotificationCenter_defaultCenter();
			NSNotificationCenter r = _ObjectCache._Create(typeof(NSNotificationCenter), jr) as NSNotificationCenter;
			return r;
		}

		struct ObserverEntry
		{
			public string notificationName;
			public string srcObjUuid;
			public string callbackUuid;
			public object observerObj;
			public MethodInfo delegateMethod;
			public object delegateTarget;
		}

		static List<ObserverEntry> _observers = new List<ObserverEntry>();

		public void
		AddObserver(string notificationName, NSObject sender, Action<NSNotification> observer)
		{
			_AddObserver(notificationName, sender, observer);
		}
		
		public void
		AddObserver(string notificationName, NSObject sender, EventHandler<NSNotificationEventArgs> eventDelegate)
		{
			_AddObserver(notificationName, sender, eventDelegate);
		}

		void
		_AddObserver(string notificationName, NSObject srcObj, Delegate observer)
		{
			if (observer == null) {
				throw new U3DXTException("Observer cannot be null.");
			}
			ObserverEntry observerEntry = new ObserverEntry();
			observerEntry.notificationName = notificationName;
			observerEntry.srcObjUuid = (srcObj == null) ? null : srcObj.Uuid;
			observerEntry.delegateMethod = observer.Method;
			observerEntry.delegateTarget = observer.Target;
			observerEntry.callbackUuid = _CallbackCache._Add(_addObserverForName_object_queue_usingBlock__block_callback, observer, Uuid, false);
			observerEntry.observerObj = _Serializer._Deserialize(UP_NSNotificationCenter_addObserverForName_object_queue_usingBlock_(
				Uuid,
				notificationName,
				_Serializer._Serialize(srcObj),
				NSOperationQueue.MainQueue().Uuid,
				observerEntry.callbackUuid));
			_observers.Add(observerEntry);
		}

		public void
		RemoveObserver(string notificationName, NSObject sender, Action<NSNotification> observer)
		{
			_RemoveObserver(notificationName, sender, observer);
		}

		public void
		RemoveObserver(string notificationName, NSObject sender, EventHandler<NSNotificationEventArgs> eventDelegate)
		{
			_RemoveObserver(notificationName, sender, eventDelegate);
		}

		void
		_RemoveObserver(string notificationName, NSObject srcObj, Delegate observer)
		{
			if (observer == null) {
				throw new U3DXTException("Observer cannot be null.");
			}
			string srcObjUuid = (srcObj == null) ? null : srcObj.Uuid;
			MethodInfo delegateMethod = observer.Method;
			object delegateTarget = observer.Target;
			foreach (ObserverEntry observerEntry in _observers) {
				if (observerEntry.notificationName == notificationName
				&& observerEntry.srcObjUuid == srcObjUuid
				&& observerEntry.delegateMethod == delegateMethod
				&& observerEntry.delegateTarget == delegateTarget
				) {
					_CallbackCache._Remove(observerEntry.callbackUuid);
					UP_NSNotificationCenter_removeObserver_(
						Uuid, _Serializer._Serialize(observerEntry.observerObj));
					_observers.Remove(observerEntry);
					break;
				}
			}
		}

		static object
		_addObserverForName_object_queue_usingBlock__block_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			NSNotification _note = _ObjectCache._Create(typeof(NSNotification), args["note"] as string) as NSNotification;
			Action<NSNotification> _callback1 = _callbackGeneric as Action<NSNotification>;
			if (_callback1 != null) {
				_callback1(_note);
			} else {
				EventHandler<NSNotificationEventArgs> _callback2 = _callbackGeneric as EventHandler<NSNotificationEventArgs>;
				_callback2(_note.Object(), new NSNotificationEventArgs(_note));
			}
			return null;
		}
		
		public virtual void
		PostNotification(NSNotification notification)
		{
			UP_NSNotificationCenter_postNotification_(
				Uuid,
				(notification == null) ? "" : notification.Uuid);
		}
		
		public virtual void
		PostNotificationName(string aName, object anObject)
		{
			UP_NSNotificationCenter_postNotificationName_object_(
				Uuid,
				aName,
				_Serializer._Serialize(anObject));
		}

		public virtual void
		PostNotificationName(string aName, object anObject, Dictionary<object, object> aUserInfo)
		{
			UP_NSNotificationCenter_postNotificationName_object_userInfo_(
				Uuid,
				aName,
				_Serializer._Serialize(anObject),
				_Serializer._Serialize(aUserInfo));
		}
	}
}
namespace U3DXT.iOS.Native.Foundation
{
	public class
	NSNotificationEventArgs
	:
		EventArgs
	{
		public readonly NSNotification notification;

		public
		NSNotificationEventArgs(NSNotification notification)
		{
			this.notification = notification;
		}

		public string
		name
		{
			get { return notification.Name(); }
		}

		public Dictionary<object, object>
		userInfo
		{
			get { return notification.UserInfo(); }
		}
	}
}
namespace U3DXT.iOS.Native.Foundation
{
	public class
	NSNull
	:
		NSObject
	{
		[DllImport("__Internal", EntryPoint="UP_NSNull_null")]
		protected static extern string UP_NSNull_null();
		
		public
		NSNull(_IosBaseClass._NewHelper helper)
		:
		base(helper)
		{

		}
		
		public
		NSNull(_IosBaseClass._NewHelper helper, string uuid)
		:
		base(helper)
		{
			_Init("NSNull", uuid);
		}
		
		public
		NSNull()
		:
		base(_IosBaseClass._newHelper)
		{
			string uuid = _IosBaseClass.UP_NSObject_alloc_init("NSNull");
			if (uuid != null && uuid.Length > 0) {
				_Init("NSNull", uuid);
			} else {
				_uuid = null;
				#if DEBUG
				Debug.LogWarning("NSNull._init: failed to initialize object");
				#endif
			}
		}

		static
		NSNull()
		{
			CoreXT._Init();
		}

		new public static bool
		InstancesRespondToSelector(string selectorName)
		{
			return NSObject.UP_NSObject_instancesRespondToSelector("NSNull", selectorName);
		}

		new public static bool
		ClassExists
		{
			get {
				return NSNull.InstancesRespondToSelector("init");
			}
		}
		
		public static NSNull
		Null()
		{
			string jr;
			jr = UP_NSNull_null();
			NSNull r = _ObjectCache._Create(typeof(NSNull), jr) as NSNull;
			return r;
		}
	}
}
namespace U3DXT.iOS.Native.Foundation
{
	public class
	NSObject
	:
		_IosBaseClass
	{
		[DllImport("__Internal", EntryPoint="UP_NSObject_respondsToSelector")]
		static extern bool
		UP_NSObject_respondsToSelector(
			string objUuid, string selectorName);
		[DllImport("__Internal", EntryPoint="UP_NSObject_instancesRespondToSelector")]
		protected static extern bool UP_NSObject_instancesRespondToSelector(
			string className, string selectorName);
		[DllImport("__Internal", EntryPoint="UP_NSObject_setValue_forKey_")]
		static extern void UP_NSObject_setValue_forKey_(
			string objUuid, string valueJson, string key);
		[DllImport("__Internal", EntryPoint="UP_NSObject_valueForKey_")]
		static extern string UP_NSObject_valueForKey_(
			string objUuid, string key);

		public
		NSObject(_IosBaseClass._NewHelper helper)
		:
		base(_IosBaseClass._newHelper)
		{
			
		}
		
		public
		NSObject(_IosBaseClass._NewHelper helper, string uuid)
		:
		base(_IosBaseClass._newHelper)
		{
			_Init("NSObject", uuid);
		}
		
		public
		NSObject()
		:
		base(_IosBaseClass._newHelper)
		{
			string uuid = _IosBaseClass.UP_NSObject_alloc_init("NSObject");
			if (uuid != null && uuid.Length > 0) {
				_Init("NSObject", uuid);
			} else {
				_uuid = null;
				#if DEBUG
				Debug.LogWarning("NSObject._init: failed to initialize object");
				#endif
			}
		}
		
		public bool
		IsNil
		{
			get { return _uuid == null; }
		}
		
		public bool
		RespondsToSelector(string selectorName)
		{
			return UP_NSObject_respondsToSelector(_uuid, selectorName);
		}
		
		public static bool
		InstancesRespondToSelector(string selectorName)
		{
			return NSObject.UP_NSObject_instancesRespondToSelector("NSObject", selectorName);
		}

		new public static bool
		ClassExists
		{
			get {
				return NSObject.InstancesRespondToSelector("init");
			}
		}
		
		public void
		SetValueForKey(object value, string key)
		{
			UP_NSObject_setValue_forKey_(_uuid,
				_Serializer._Serialize(value),
				key);
		}
		
		public object
		ValueForKey(string key)
		{
			string jr = UP_NSObject_valueForKey_(_uuid, key);
			object r = _Serializer._Deserialize(jr);
			return r;
		}
	}
}
namespace U3DXT.iOS.Native.Foundation
{
	public class
	NSOperationQueue
	:
		NSObject
	{
		[DllImport("__Internal", EntryPoint="UP_NSOperationQueue_mainQueue")]
		protected static extern string UP_NSOperationQueue_mainQueue();
		
		public
		NSOperationQueue(_IosBaseClass._NewHelper helper)
		:
		base(helper)
		{

		}
		
		public
		NSOperationQueue(_IosBaseClass._NewHelper helper, string uuid)
		:
		base(helper)
		{
			_Init("NSOperationQueue", uuid);
		}
		
		public
		NSOperationQueue()
		:
		base(_IosBaseClass._newHelper)
		{
			string uuid = _IosBaseClass.UP_NSObject_alloc_init("NSOperationQueue");
			if (uuid != null && uuid.Length > 0) {
				_Init("NSOperationQueue", uuid);
			} else {
				_uuid = null;
				#if DEBUG
				Debug.LogWarning("NSOperationQueue._init: failed to initialize object");
				#endif
			}
		}

		static
		NSOperationQueue()
		{
			CoreXT._Init();
		}

		new public static bool
		InstancesRespondToSelector(string selectorName)
		{
			return NSObject.UP_NSObject_instancesRespondToSelector("NSOperationQueue", selectorName);
		}

		new public static bool
		ClassExists
		{
			get {
				return NSOperationQueue.InstancesRespondToSelector("init");
			}
		}
		
		public static NSOperationQueue
		MainQueue()
		{
			string jr;
			jr = UP_NSOperationQueue_mainQueue();
			NSOperationQueue r = _ObjectCache._Create(typeof(NSOperationQueue), jr) as NSOperationQueue;
			return r;
		}
	}
}
namespace U3DXT.iOS.Native.Foundation
{
	public class
	NSPredicate
	:
		NSObject
	{
		[DllImport("__Internal", EntryPoint="UP_NSPredicate_predicateWithBlock_")]
		protected static extern string UP_NSPredicate_predicateWithBlock_(
			string block);
		[DllImport("__Internal", EntryPoint="UP_NSPredicate_predicateWithFormat_argumentArray_")]
		protected static extern string UP_NSPredicate_predicateWithFormat_argumentArray_(
			string predicateFormat, string arguments);
		[DllImport("__Internal", EntryPoint="UP_NSPredicate_predicateWithValue_")]
		protected static extern string UP_NSPredicate_predicateWithValue_(
			bool value);
		[DllImport("__Internal", EntryPoint="UP_NSPredicate_evaluateWithObject_")]
		protected static extern bool UP_NSPredicate_evaluateWithObject_(
			string objUuid, string anObject);
		[DllImport("__Internal", EntryPoint="UP_NSPredicate_evaluateWithObject_substitutionVariables_")]
		protected static extern bool UP_NSPredicate_evaluateWithObject_substitutionVariables_(
			string objUuid, string anObject, string bindings);
		[DllImport("__Internal", EntryPoint="UP_NSPredicate_predicateFormat")]
		protected static extern string UP_NSPredicate_predicateFormat(
			string objUuid);
		[DllImport("__Internal", EntryPoint="UP_NSPredicate_predicateWithSubstitutionVariables_")]
		protected static extern string UP_NSPredicate_predicateWithSubstitutionVariables_(
			string objUuid, string variables);
		
		public
		NSPredicate(_IosBaseClass._NewHelper helper)
		:
		base(helper)
		{

		}
		
		public
		NSPredicate(_IosBaseClass._NewHelper helper, string uuid)
		:
		base(helper)
		{
			_Init("NSPredicate", uuid);
		}
		
		public
		NSPredicate()
		:
		base(_IosBaseClass._newHelper)
		{
			string uuid = _IosBaseClass.UP_NSObject_alloc_init("NSPredicate");
			if (uuid != null && uuid.Length > 0) {
				_Init("NSPredicate", uuid);
			} else {
				_uuid = null;
				#if DEBUG
				Debug.LogWarning("NSPredicate._init: failed to initialize object");
				#endif
			}
		}

		static
		NSPredicate()
		{
			CoreXT._Init();
		}

		new public static bool
		InstancesRespondToSelector(string selectorName)
		{
			return NSObject.UP_NSObject_instancesRespondToSelector("NSPredicate", selectorName);
		}

		new public static bool
		ClassExists
		{
			get {
				return NSPredicate.InstancesRespondToSelector("init");
			}
		}
		
		public static NSPredicate
		Predicate(Func<object, Dictionary<object, object>, bool> block)
		{
			string jr;
			jr = UP_NSPredicate_predicateWithBlock_(
				(block == null) ? "" : _CallbackCache._Add(_predicateWithBlock__block_callback, block, null, true));
			NSPredicate r = _ObjectCache._Create(typeof(NSPredicate), jr) as NSPredicate;
			return r;
		}

		static object
		_predicateWithBlock__block_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			Func<object, Dictionary<object, object>, bool> _callback = _callbackGeneric as Func<object, Dictionary<object, object>, bool>;
			object evaluatedObject = _Serializer._Deserialize(args["evaluatedObject"]);
			Dictionary<object, object> bindings = _Serializer._Deserialize(args["bindings"]) as Dictionary<object, object>;
			string result = _Serializer._Serialize(_callback(evaluatedObject, bindings));
			return result;
		}
		
		public static NSPredicate
		Predicate(string predicateFormat, object[] arguments)
		{
			string jr;
			jr = UP_NSPredicate_predicateWithFormat_argumentArray_(
				predicateFormat,
				_Serializer._Serialize(arguments));
			NSPredicate r = _ObjectCache._Create(typeof(NSPredicate), jr) as NSPredicate;
			return r;
		}
		
		public static NSPredicate
		Predicate(bool value)
		{
			string jr;
			jr = UP_NSPredicate_predicateWithValue_(
				value);
			NSPredicate r = _ObjectCache._Create(typeof(NSPredicate), jr) as NSPredicate;
			return r;
		}
		
		public virtual bool
		Evaluate(object anObject)
		{
			bool jr;
			jr = UP_NSPredicate_evaluateWithObject_(
				Uuid,
				_Serializer._Serialize(anObject));
			return jr;
		}
		
		public virtual bool
		Evaluate(object anObject, Dictionary<object, object> bindings)
		{
			bool jr;
			jr = UP_NSPredicate_evaluateWithObject_substitutionVariables_(
				Uuid,
				_Serializer._Serialize(anObject),
				_Serializer._Serialize(bindings));
			return jr;
		}
		
		public virtual string
		Predicate()
		{
			string jr = UP_NSPredicate_predicateFormat(Uuid);
			return jr;
		}
		
		public virtual NSPredicate
		Predicate(Dictionary<object, object> variables)
		{
			string jr;
			jr = UP_NSPredicate_predicateWithSubstitutionVariables_(
				Uuid,
				_Serializer._Serialize(variables));
			NSPredicate r = _ObjectCache._Create(typeof(NSPredicate), jr) as NSPredicate;
			return r;
		}
	}
}
namespace U3DXT.iOS.Native.Foundation
{
	public struct
	NSRange
	{
		public uint location;
		public uint length;
		
		public
		NSRange(uint location = 0, uint length = 0)
		{
			this.location = location;
			this.length = length;
		}
		
		public string
		_Serialize()
		{
			string r = "{\"location\":" + location
				+ ",\"length\":" + length
				+ "}";
			return r;
		}
		
		public static NSRange
		_Deserialize(object json)
		{
			Dictionary<string, object> dict;
			dict = (json is string ? Json.Deserialize(json as string) : json) as Dictionary<string, object>;
			uint location = (uint)Convert.ChangeType(dict["location"], typeof(uint));
			uint length = (uint)Convert.ChangeType(dict["length"], typeof(uint));
			NSRange r = new NSRange(location, length);
			return r;
		}

		public override string
		ToString()
		{
			string r = string.Format("(location:{0}, length:{1})", location, length);
			return r;
		}
		
		public override int
		GetHashCode()
		{
			int r = location.GetHashCode() ^ (length.GetHashCode() << 2);
			return r;
		}
		
		public override bool
		Equals(object other)
		{
			if (!(other is NSRange)) {
				return false;
			}
			NSRange o = (NSRange)other;
			bool r = location.Equals(o.location) && length.Equals(o.length);
			return r;
		}
		
		public static bool
		operator ==(NSRange lhs, NSRange rhs)
		{
			bool r = lhs.location == rhs.location && lhs.length == rhs.length;
			return r;
		}
		
		public static bool
		operator !=(NSRange lhs, NSRange rhs)
		{
			bool r = lhs.location != rhs.location || !(lhs.length == rhs.length);
			return r;
		}
	}
}
