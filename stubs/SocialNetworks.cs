// Stand-in for the social sharing plug-in: nothing is posted; the share is reported on standard
// output with its title and address.
using UnityEngine;

public static class SocialNetworks
{
    public static void ShareURL(string title, string url) { Debug.Report("SocialNetworks.ShareURL: " + title + " " + url); }
}
