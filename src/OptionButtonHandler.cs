/*
 * Declares four public methods with empty bodies, so calling any of them does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OptionButtonHandler : MonoBehaviour
{
	public void showTutorial()
	{
	}

	public void tweet()
	{
	}

	public void toFacebook()
	{
	}

	public void toSytalorApps()
	{
	}
}
