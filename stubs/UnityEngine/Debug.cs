// Stand-in for UnityEngine's Debug: the engine's console is not rebuilt; messages go to standard output.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object inMessage)
		{
			System.Console.Out.WriteLine(inMessage);
		}

		public static void LogWarning(object inMessage)
		{
			System.Console.Out.WriteLine("Warning: " + inMessage);
		}
	}
}
