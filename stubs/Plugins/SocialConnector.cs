// Stand-in for the SocialConnector native share plug-in: there is no share sheet here, so Share does nothing.
public static class SocialConnector
{
	public static void Share(string text, string url, string imagePath) { }
}
