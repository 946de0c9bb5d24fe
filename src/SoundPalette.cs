using UnityEngine;
using System.Linq;

/// <summary>
/// Holds the clips, named "Group/Name"; "Group/Random" plays any clip of that group.
/// </summary>
public class SoundPalette : MonoBehaviour
{
	static SoundPalette instance;

	public AudioClip[] clips;

	void Start()
	{
		instance = this;
	}

	public static void PlaySound(string name)
	{
		string group = name.Substring(0, name.IndexOf('/') + 1);
		AudioClip[] found = instance.clips.Where(c => name == group + "Random" ? c.name.StartsWith(group) : c.name == name).ToArray();
		AudioSource.PlayClipAtPoint(found[Random.Range(0, found.Length)], instance.transform.position);
	}
}
