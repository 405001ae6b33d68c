/*
 * Downloads text on start and stores it in site and under the "website" preference; on error,
 * nothing is stored.
 */
using UnityEngine;
using System.Collections;

public class GetInfoFromWeb : MonoBehaviour 
{
	public string url = "http://yourUrl.txt";
	public string site;
	 
	IEnumerator Start()
	{
		WWW www = new WWW (url);
	
		yield return (www);
		if (!string.IsNullOrEmpty(www.error)) yield break;
	
		site = www.data;
	
		PlayerPrefs.SetString( "website", site );;	
	}
}
