using System;
using System.Collections.Generic;
using U3DXT.Core;
using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;
using Xunit;

namespace PenguinTests
{
	//! @brief The parts of the iOS bridge that run in C#: the callback cache, the object cache, NSRange.
	public class IosBridgeTests
	{
		private static int sCalls = 0;

		private static object Helper(Delegate inCallback, Dictionary<string, object> inArgs)
		{
			sCalls++;
			return ((Func<long, string>)inCallback)((long)inArgs["n"]);
		}

		private static readonly Func<long, string> sCallback = n => "got " + n;

		[Fact]
		public void AKeptCallbackAnswersEachDispatchAndGoesWhenRemoved()
		{
			string tId = _CallbackCache._Add(Helper, sCallback, "owner", false);
			Assert.Equal("got 1", _CallbackCache._Callback(tId, "{\"n\":1}"));
			Assert.Equal("got 2", _CallbackCache._Callback(tId, "{\"n\":2}"));

			_CallbackCache._Remove(tId);
			sCalls = 0;
			Assert.Null(_CallbackCache._Callback(tId, "{\"n\":3}"));
			Assert.Equal(0, sCalls);
			Assert.Equal("", _CallbackCache._Add(Helper, null, "owner", false));
		}

		[Fact]
		public void RemovingAnOwnerDropsOnlyItsCallbacks()
		{
			string tMine = _CallbackCache._Add(Helper, sCallback, "mine", false);
			string tMineToo = _CallbackCache._Add(Helper, sCallback, "mine", true);
			string tTheirs = _CallbackCache._Add(Helper, sCallback, "theirs", false);
			_ObjectCache._RemoveCallback("mine");

			Assert.Null(_CallbackCache._Get(tMine));
			Assert.Null(_CallbackCache._Get(tMineToo));
			Assert.Equal("got 4", _CallbackCache._Callback(tTheirs, "{\"n\":4}"));
		}

		[Fact]
		public void TheObjectCacheGivesNothingWithoutAnIdAndRefusesNewNativeObjects()
		{
			Assert.Null(_ObjectCache._Create(typeof(NSValue), ""));
			Exception tError = Assert.ThrowsAny<Exception>(() => _ObjectCache._Create(typeof(NSValue), "ABC-123"));
			Assert.IsType<U3DXTException>(tError.InnerException);
		}

		[Fact]
		public void NSRangeSerialisesAndComparesItsFields()
		{
			NSRange tRange = new NSRange(3, 7);
			Assert.Equal("{\"location\":3,\"length\":7}", tRange._Serialize());
			Assert.Equal(tRange, NSRange._Deserialize(tRange._Serialize()));
			Assert.True(tRange != new NSRange(3, 8));
			Assert.False(tRange != new NSRange(3, 7));
			Assert.True(tRange == NSRange._Deserialize(new Dictionary<string, object> { { "location", 3L }, { "length", 7L } }));
		}
	}
}
