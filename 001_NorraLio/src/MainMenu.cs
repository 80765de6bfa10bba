// SKELETON: signatures only; issue 5 writes the behaviour.
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public static MainMenu Instance { get { return FindObjectOfType<MainMenu>(); } }
	public bool ActivateFbBtn;
	public void CallFBInit() { }
	public void CallFBLogin() { }
	public void CalledFBLogin() { }
	public void CallFBLoginAtLevelUp() { }
	public void CallFBLoginAtChapterUp() { }
	public void CallFBLoginAtBirthDay() { }
	public void CallFBShare(int reward) { }
	public void CallFBLogout() { }
	public void CallFBshareLevelUp() { }
	public void CallFBShareAtChapterUp() { }
	public void CallFBShareAtBirthDay() { }
}
