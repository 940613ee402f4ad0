// Stand-in for the Tapstream tracking SDK: Create records that the tracker was created and tells the host.
using UnityEngine;

public class Tapstream
{
	public class Config { }

	// True once Create has run; a test may set it back to false.
	public static bool Created { get; set; }
	public static string AccountName { get; private set; }

	public static void Create(string accountName, string developerSecret, Config config)
	{
		Created = true;
		AccountName = accountName;
		EngineHost.Report("tracker: created");
	}
}
