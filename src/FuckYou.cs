/*
 * In the web player, opens another page and loads scene 0 unless the source value equals poop and
 * the page address matches a deezNuts entry, ignoring case.
 */
using UnityEngine;

public class FuckYou : MonoBehaviour
{
	public string[] deezNuts;
	public string poop;

	void Start()
	{
		if(Application.isWebPlayer)
		{
			if(Application.srcValue != poop)
			{
				Application.OpenURL("http://studio.example");
				Application.LoadLevel(0);
			}
			for(int i = 0; i < deezNuts.Length; i++)
			{
				if(string.Compare(Application.absoluteURL, deezNuts[i], true) == 0)
				{
					return;
				}
			}
			Application.OpenURL("http://studio.example");
			Application.LoadLevel(0);
		}
	}
}
