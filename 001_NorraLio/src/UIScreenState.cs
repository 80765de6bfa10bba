/*
 * Declares the game's named UI states and the build scenes each one needs, for
 * NorraLio.GameStateMachine. Scenes are grouped into SceneInfo values, and each StateInfo pairs a
 * state name with one group, so the menu states share the Menu scene and the in-game states share
 * one group.
 */
using UnityEngine;

public static class UIScreenState
{
	/// <summary>
	/// Static initializers run in textual order, so these scene groups exist before the state
	/// fields below use them.
	/// </summary>
	static readonly NorraLio.GameStateMachine.SceneInfo SceneStartUp = (new NorraLio.GameStateMachine.SceneInfo()).AddBuildScene("StartUp");
	static readonly NorraLio.GameStateMachine.SceneInfo SceneLoading = (new NorraLio.GameStateMachine.SceneInfo()).AddBuildScene("Loading");
	static readonly NorraLio.GameStateMachine.SceneInfo SceneMainMenu = (new NorraLio.GameStateMachine.SceneInfo()).AddBuildScene("Menu");
	/// <summary>
	/// No build scene is added to this group, so the in-game states below list no scenes of their
	/// own.
	/// </summary>
	static readonly NorraLio.GameStateMachine.SceneInfo SceneInGame = (new NorraLio.GameStateMachine.SceneInfo());
	/// <summary>
	/// AddBuildScene returns a SceneInfo, which allows chaining; this group lists three scenes in
	/// this order.
	/// </summary>
	static readonly NorraLio.GameStateMachine.SceneInfo SceneTargetPractice = (new NorraLio.GameStateMachine.SceneInfo())
		.AddBuildScene("TargetPractice_Env")
		.AddBuildScene("HeroScene")
		.AddBuildScene("TargetMission");


	/// <summary>
	/// The first argument is the state's name string; the second is the scene group it needs.
	/// </summary>
	public static readonly NorraLio.GameStateMachine.StateInfo SplashScreen = new NorraLio.GameStateMachine.StateInfo("SplashScreen", SceneStartUp);
	public static readonly NorraLio.GameStateMachine.StateInfo Loading = new NorraLio.GameStateMachine.StateInfo("Loading", SceneLoading);

	/// <summary>
	/// Every state from here down to Achivement uses the same Menu scene group.
	/// </summary>
	public static readonly NorraLio.GameStateMachine.StateInfo MainHome = new NorraLio.GameStateMachine.StateInfo("MainHome", SceneMainMenu);
	public static readonly NorraLio.GameStateMachine.StateInfo SecondHome = new NorraLio.GameStateMachine.StateInfo("SecondHome", SceneMainMenu);
	public static readonly NorraLio.GameStateMachine.StateInfo MissionSelection = new NorraLio.GameStateMachine.StateInfo("MissionSelection", SceneMainMenu);
	public static readonly NorraLio.GameStateMachine.StateInfo RoleScreen = new NorraLio.GameStateMachine.StateInfo("RoleScreen", SceneMainMenu);
	public static readonly NorraLio.GameStateMachine.StateInfo CareerSelection = new NorraLio.GameStateMachine.StateInfo("CareerSelection", SceneMainMenu);
	public static readonly NorraLio.GameStateMachine.StateInfo Upgrade = new NorraLio.GameStateMachine.StateInfo("Upgrade", SceneMainMenu);
	public static readonly NorraLio.GameStateMachine.StateInfo Deals = new NorraLio.GameStateMachine.StateInfo("Deals", SceneMainMenu);
	public static readonly NorraLio.GameStateMachine.StateInfo Settings = new NorraLio.GameStateMachine.StateInfo("Settings", SceneMainMenu);
	public static readonly NorraLio.GameStateMachine.StateInfo Credits = new NorraLio.GameStateMachine.StateInfo("Credits", SceneMainMenu);
	public static readonly NorraLio.GameStateMachine.StateInfo Option = new NorraLio.GameStateMachine.StateInfo("Option", SceneMainMenu);
	public static readonly NorraLio.GameStateMachine.StateInfo Achivement = new NorraLio.GameStateMachine.StateInfo("Achivement", SceneMainMenu);

	/// <summary>
	/// These six states all use the SceneInGame group, which has no build scenes; TargetPractice
	/// alone uses the three-scene group.
	/// </summary>
	public static readonly NorraLio.GameStateMachine.StateInfo MissionDetail = new NorraLio.GameStateMachine.StateInfo("MissionDetail", SceneInGame);
	public static readonly NorraLio.GameStateMachine.StateInfo HUD = new NorraLio.GameStateMachine.StateInfo("HUD", SceneInGame);
	public static readonly NorraLio.GameStateMachine.StateInfo Pause = new NorraLio.GameStateMachine.StateInfo("Pause", SceneInGame);
	public static readonly NorraLio.GameStateMachine.StateInfo MissionWin = new NorraLio.GameStateMachine.StateInfo("MissionWin", SceneInGame);
	public static readonly NorraLio.GameStateMachine.StateInfo MissionLose = new NorraLio.GameStateMachine.StateInfo("MissionLose", SceneInGame);
	public static readonly NorraLio.GameStateMachine.StateInfo TargetPractice= new NorraLio.GameStateMachine.StateInfo("TargetPractice", SceneTargetPractice);
}
