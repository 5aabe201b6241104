/*
 * Base weapon whose defaults refuse both attacks and do nothing while charging; subclasses
 * override these members.
 */
using UnityEngine;

public class script_weapon : MonoBehaviour {
	
	public virtual bool canAttack{
		get{
			return false;
		}
	}
	public virtual bool canAttack2{
		get{
			return false;
		}
	}
	
	public virtual bool attck(){
		return false;
	}
	public virtual bool attck2(float power){
		return false;
	}
	
	public virtual void attch2_ReadyAnim(float power){
	}
}
