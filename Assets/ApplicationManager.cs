/*
 * Ends the running application through Application.Quit whenever Quit is invoked.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour
{
	public void Quit()
	{
		Application.Quit();
	}
}
