// Stand-in for 2D Toolkit (1.x) tk2dSystem: the asset platform in use ("1x" normal, "2x" high resolution).
public class tk2dSystem
{
	public static string CurrentPlatform = "1x";
}
