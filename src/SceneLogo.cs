using UnityEngine;

/// <summary>
/// Holds the platform prefabs; NorvitiaPlatform instantiates the one for the current platform,
/// which carries that platform's NorvitiaPlatformMonobehavior.
/// </summary>
public class SceneLogo : MonoBehaviour
{
	public GameObject amazonPrefab;
	public GameObject googlePlayPrefab;
	public GameObject samsungPrefab;
	public GameObject nookPrefab;
	public GameObject ouyaPrefab;
}
