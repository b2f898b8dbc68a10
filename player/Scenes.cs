// The scenes in build order, each with the builder that creates its objects (player/Scenes/).
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	/// <summary>
	/// Scenes are registered in build order, so MainMenu is scene 0, the one Host.Launch loads when
	/// no name is given.
	/// </summary>
	public static void Register()
	{
		SceneManager.Register("MainMenu", MainMenu);
		SceneManager.Register("SkinChooserScene", () => SkinChooserScene());
		SceneManager.Register("CubeScene", () => CubeScene());
		SceneManager.Register("PictureCubeScene", () => PictureCubeScene());
		SceneManager.Register("SolverSetupScene", () => SolverSetupScene());
		SceneManager.Register("SolverScene", () => SolverScene());
		SceneManager.Register("TeacherScene", () => TeacherScene());
		SceneManager.Register("MoreFunScene", () => MoreFunScene());
	}

	/// <summary>
	/// Each builder's body lives in its own file under player/Scenes/ of this same partial class.
	/// </summary>
	static partial void SkinChooserScene();
	static partial void CubeScene();
	static partial void PictureCubeScene();
	static partial void SolverSetupScene();
	static partial void SolverScene();
	static partial void TeacherScene();
	static partial void MoreFunScene();
}
