using System.Net;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Start-up: Game as the start builds it loads, fetches the config from the stand-in
	/// server through the proxy setting, checks its version against the server's (1.0.1, at least
	/// 1.0.0) and opens the register screen, or refuses with a box that quits on OK.
	/// </summary>
	[Theory]
	[InlineData("1.0.1", true, null)]
	[InlineData("1.0.0", true, "有新版本")]
	[InlineData("0.9.9", false, "版本过低")]
	public void StartUpChecksTheVersionAgainstTheServerConfig(string version, bool opensRegister, string box)
	{
		PlayerLoop.Reset();
		IWebProxy proxy = WebRequest.DefaultWebProxy;
		using (StandInServer server = new StandInServer("{}"))
		{
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Port);
			try
			{
				Game game = Program.Boot();
				game.version = version;
				Assert.NotNull(GameObject.FindObjectOfType<ResourceUpdataUI>());
				StandInServer.RunFrames(() => GameObject.FindObjectOfType<ResourceUpdataUI>() == null || GameObject.FindObjectOfType<MessageBox>() != null);
				StandInServer.RunFrames(() => GameObject.FindObjectOfType<RegisterUI>() != null);

				Assert.Equal(opensRegister, GameObject.FindObjectOfType<RegisterUI>() != null);
				Assert.True(StandInServer.RunFrames(() => server.Output.Contains("http POST http://game.example/game/config")));
				MessageBox messageBox = GameObject.FindObjectOfType<MessageBox>();
				if (box == null)
				{
					Assert.Null(messageBox);
					return;
				}
				Assert.Contains(box, messageBox.label_Text.text);
				if (!opensRegister)
				{
					UICamera.Notify(messageBox.button_ConfireCenter.gameObject, "OnClick", null);
					Assert.True(StandInServer.RunFrames(() => !PlayerLoop.Running));
				}
			}
			finally
			{
				WebRequest.DefaultWebProxy = proxy;
			}
		}
	}
}
