// Stand-in for the game's user server behind http://games.example/gamelinks/adduser/: runs reach it
// through their http_proxy setting. It prints each user that a form POST brings and answers 200.
#:property PublishAot=false
using System.Net;
using System.Web;

var listener = new HttpListener();
listener.Prefixes.Add("http://+:8088/");
listener.Start();
while (true) {
	var context = listener.GetContext();
	if (context.Request.HttpMethod == "POST") {
		var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
		Console.WriteLine("user " + context.Request.Url.AbsolutePath + ": " + string.Join(", ", form.AllKeys.Select(key => key + "=" + form[key])));
	}
	context.Response.Close();
}
