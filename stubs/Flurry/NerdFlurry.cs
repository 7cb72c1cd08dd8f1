// Stand-in for the NerdFlurry analytics plugin: analytics is not rebuilt. Each call is printed and kept in Calls.
using System.Collections.Generic;
using UnityEngine;

public class NerdFlurry
{
	//! One call the game made: StartSession (name is the API key), EndSession, or LogEvent.
	public class Call
	{
		public string method;
		public string name;
		public Dictionary<string, string> parameters;
	}

	//! Every call so far, in order (test hook).
	public static readonly List<Call> Calls = new List<Call>();

	private static bool mIsSessionOpen = false;

	//! True between StartSession and EndSession (test hook).
	public static bool IsSessionOpen
	{
		get { return mIsSessionOpen; }
	}

	//! Forgets every call and closes the session (test hook).
	public static void Reset()
	{
		Calls.Clear();
		mIsSessionOpen = false;
	}

	public void StartSession(string inApiKey)
	{
		mIsSessionOpen = true;
		Keep("StartSession", inApiKey, null, false);
	}

	public void EndSession()
	{
		mIsSessionOpen = false;
		Keep("EndSession", null, null, false);
	}

	public void LogEvent(string inEventName, Dictionary<string, string> inParameters, bool inTimed)
	{
		Keep("LogEvent", inEventName, new Dictionary<string, string>(inParameters), inTimed);
	}

	private static void Keep(string inMethod, string inName, Dictionary<string, string> inParameters, bool inTimed)
	{
		Call call = new Call();
		call.method = inMethod;
		call.name = inName;
		call.parameters = inParameters;
		Calls.Add(call);

		string line = "Flurry: " + inMethod;
		if(inName != null)
		{
			line += " " + inName;
		}
		if(inParameters != null)
		{
			List<string> pairs = new List<string>();
			foreach(KeyValuePair<string, string> pair in inParameters)
			{
				pairs.Add(pair.Key + "=" + pair.Value);
			}
			line += " {" + string.Join(", ", pairs) + "}" + (inTimed ? " timed" : "");
		}
		Debug.Log(line);
	}
}
