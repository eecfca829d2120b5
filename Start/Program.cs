using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: starts the server stand-in, registers the scenes' root objects and hands them to the
// engine stand-in's player loop, driven by typed commands on standard input.
// `--offline` starts without the server, so every web request fails as it does with no network.
// `--international` also loads the international tournament's scene beside the first one.
public static class Program
{
	public static void Main(string[] args)
	{
		ServerStandIn.GameServer server = null;
		if (Array.IndexOf(args, "--offline") < 0)
		{
			server = Boot.StartServer();
		}
		Boot.Register();
		EngineHost.LoadScene(Boot.FIRST_SCENE);
		if (Array.IndexOf(args, "--international") >= 0)
		{
			SceneManager.LoadScene(Boot.INTERNATIONAL_SCENE, LoadSceneMode.Additive);
		}
		EngineHost.RunCommandLoop(Console.In, Console.Out);
		if (server != null)
		{
			server.Stop();
		}
	}
}

public static class Boot
{
	public const string FIRST_SCENE = "SP_Generated_Scene";
	public const string MATCH_SCENE = Matchday.MATCH_SCENE;
	public const string INTERNATIONAL_SCENE = "International";

	public static ServerStandIn.GameServer StartServer()
	{
		ServerStandIn.GameServer server = ServerStandIn.GameServer.Start();
		server.AddNamePack(Constants.DEFAULT_NAME_PACK_ID, Constants.DEFAULT_NAME_PACK_NAME, Resources.Load<TextAsset>(Constants.NAME_PACK_FILE_NAME).text);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
		return server;
	}

	public static void Register()
	{
		Application.identifier = Constants.APP_ID_DEFAULT;
		EngineHost.RegisterScene(FIRST_SCENE, delegate
		{
			// The platform's callback objects are kept across scenes: made once, as a boot scene would.
			if (UnityEngine.Object.FindObjectOfType<AdPayCallback>() == null)
			{
				new GameObject("AdPayCallback").AddComponent<AdPayCallback>();
				new GameObject("AdVedioCallBack").AddComponent<AdVedioCallBack>();
			}
			new GameObject("AudioController").AddComponent<AudioController>();
			new GameObject("UI").AddComponent<UI>();
			new GameObject("GameContainer").AddComponent<Game>();
		});
		EngineHost.RegisterScene(MATCH_SCENE, delegate
		{
			SeController controller = new GameObject("SeController").AddComponent<SeController>();
			controller.tacticsScreen = GameObject.Find("OverlayCanvasMatch/TacticsScreenMatch");
			controller.tacticsScreen.SetActive(false);
			UI.GroupFormationBoxes(controller.tacticsScreen.transform);
			// HT and FT are shown by the controller at half time and full time only.
			GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel/ScorePanel/HalfTimeString").SetActive(false);
			GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel/ScorePanel/FullTimeString").SetActive(false);
			controller.clips = Array.ConvertAll(new[] { "Whistle", "Ball", "Crowd", "Goal", "Miss", "FarMiss", "Roar", "Jeer" }, Resources.Load<AudioClip>);
			// The outro (and its button) is shown by the overlay's fade-out animation at full time.
			GameObject.Find("OverlayCanvasMatch/MatchOverlay/OutroScores/ContinueBtn").AddComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate
			{
				if (controller.sm.match.engineState == 210)
				{
					controller.LoadBackToMainMenu();
				}
			});
		});
		EngineHost.RegisterScene(INTERNATIONAL_SCENE, delegate
		{
			new GameObject("InternationalGame").AddComponent<InternationalGame>();
		});
	}
}
