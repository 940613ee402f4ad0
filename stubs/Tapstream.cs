// Stand-in for the Tapstream tracking SDK: Create tells the host that the tracker was created.
using UnityEngine;

public class Tapstream
{
	public class Config { }

	public static void Create(string accountName, string developerSecret, Config config)
	{
		EngineHost.Report("tracker: created");
	}
}
