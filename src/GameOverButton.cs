/*
 * On Start the button flies to the origin in 0.3 s; flyOut sends it to GM.LeftDestroyPos when LR
 * is "L", otherwise to GM.RightDestroyPos.
 */
using UnityEngine;

public class GameOverButton : MonoBehaviour {

	public string LR;
	
	private Fly flyController;
	
	void Start () {
		flyController = GetComponent<Fly>();
		flyIn();
	}
	
	void Update () {
	
	}
	
	public void flyIn()
	{
		flyController.startfly(new Vector3(0,0,0),0.3f);
	}
	
	public void flyOut()
	{
		if(LR == "L")
			flyController.startfly(GM.LeftDestroyPos, 0.3f);
		else
			flyController.startfly(GM.RightDestroyPos, 0.3f);
	}
}
