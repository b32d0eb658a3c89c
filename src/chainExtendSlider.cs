/*
 * Slider hooks: SetTrigger starts the chain moving, and ResetSlider returns the slider to its
 * neutral 0.5 and stops it.
 */
using UnityEngine;

public class chainExtendSlider : MonoBehaviour {
	public GameObject chain;

	void Start () {
		
	}
	
	public void ResetSlider () {
		gameObject.GetComponent<UnityEngine.UI.Slider>().value = .5f;
		chain.GetComponent<chainextend>().move = false;
	}
	public void SetTrigger (){
		chain.GetComponent<chainextend>().move = true;
	}
}
