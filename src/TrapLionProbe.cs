/*
 * Trigger relay on a lion's path probe that reports other lions entering and leaving its area to
 * OwnerLion, ignoring colliders that are not lions and the owner itself.
 */
using UnityEngine;

public class TrapLionProbe : MonoBehaviour {

	public TrapLion		OwnerLion;
	
	void OnTriggerEnter2D(Collider2D other)   
	{   
		TrapLion lion = other.gameObject.GetComponent<TrapLion>();
		if(lion == null){
			return;
		}else{
			if(lion == OwnerLion){
				return;
			}
		}
		
		OwnerLion.OnProbeDetectingOtherLion(lion);

	}   
	void OnTriggerExit2D(Collider2D other)   
	{   
		TrapLion lion = other.gameObject.GetComponent<TrapLion>();
		if(lion == null){
			return;
		}else{
			if(lion == OwnerLion){
				return;
			}
		}
		
		OwnerLion.OnProbeOtherLionLeft(lion);
	}   
}
