/*
 * Sends a user's saved values to a server as string form fields, only until one post succeeds; a
 * static flag set on a successful reply makes later calls return early.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveUserData
{
	private const string URL = "http://games.example/gamelinks/adduser/";
	private static Loom.WWWCallback rc;
	private static bool sent = false;

	public static void SendToServer(UnityUserData data){
		if(sent) return;
		Dictionary<string,object> values = data.Save ();
		var post = new Dictionary<string, string>(); 

		foreach(KeyValuePair<string, object> kp in values){
			post.Add(kp.Key, kp.Value.ToString());
		}

		Loom.Download(URL, post, (Result<string> result) => {
			// Only an error-free result sets the flag, so a failed post leaves later calls free to
			// try again.
			if(!result.HasError) sent = true;
		});
	}
}
