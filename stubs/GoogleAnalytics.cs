// A plain stand-in for the Google Analytics plug-in: no service is reached; each screen hit is one line on
// standard output.
using UnityEngine;

public class GoogleAnalytics
{
	public static GoogleAnalytics instance = new GoogleAnalytics ();

	public void LogScreen (string title) => Engine.Say ("analytics: screen " + title);
}
