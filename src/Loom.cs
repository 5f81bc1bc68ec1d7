/*
 * Posts a form and blocks until the reply, then hands the callback a Result holding the body as
 * Value and an Error for a failed status or exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

public class Loom {
	public delegate void WWWCallback(Result<string> result);

	// Posts the form and calls back with the answer's text, or with the error.
	public static void Download(string url, Dictionary<string, string> form, WWWCallback callback) {
		var result = new Result<string>();
		try {
			using (var client = new HttpClient()) {
				// .Result waits here, so the callback runs on the caller's thread before Download
				// returns.
				var response = client.PostAsync(url, new FormUrlEncodedContent(form)).Result;
				result.Value = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode) result.Error = "HTTP " + (int)response.StatusCode;
			}
		}
		catch (Exception e) {
			// GetBaseException unwraps the AggregateException that .Result throws, so Error holds
			// the underlying message.
			result.Error = e.GetBaseException().Message;
		}
		callback(result);
	}
}

public class Result<T> {
	public T Value;
	public string Error;

	public bool HasError {
		get { return Error != null; }
	}
}
