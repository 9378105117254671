// Stand-in for the Google Analytics client: prints the screen that it is asked to log.
using System;

public class GoogleAnalytics {
	public static GoogleAnalytics instance = new GoogleAnalytics();

	public void LogScreen(string title){
		Console.WriteLine("GoogleAnalytics: screen logged " + title);
	}
}
