// Stand-in for the platform's share sheet: nothing is shared; each call is printed.
using System;

public static class SocialNetworks
{
	public static void ShareURL (string title, string url)
	{
		Console.WriteLine("SocialNetworks.ShareURL \"" + title + "\" " + url);
	}
}
