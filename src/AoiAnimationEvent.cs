/*
 * Receives animation-event calls and relays each one to VariableMgr.PlayerScript, so clip timing
 * drives player actions. Most handlers take a "start" or "end" string that picks the matching
 * _Start or _End method; Update steers head-look through a SmoothLookAnim on the same object.
 */
using UnityEngine;

public class AoiAnimationEvent : MonoBehaviour {
	SmoothLookAnim smoothLook;
	bool bLookF;
	void Start () {
		bLookF = false;
		// Update uses this every frame, so the SmoothLookAnim must sit on the same GameObject.
		smoothLook = GetComponent<SmoothLookAnim>();
	}
	/// <summary>
	/// Only "start" and "end" do anything; any other string is ignored.
	/// </summary>
	public void AnimationSit(string str){
		if( str == "start"){
			VariableMgr.PlayerScript.AnimSit_Start();
		}
		if( str == "end"){
			VariableMgr.PlayerScript.AnimSit_End();
		}
	}
	public void AnimationBed(string str){
		if( str == "start"){
			VariableMgr.PlayerScript.AnimBed_Start();
		}
		if( str == "end"){
			VariableMgr.PlayerScript.AnimBed_End();
		}
	}
	public void AnimationDokidoki(string str){
		if( str == "start"){
			VariableMgr.PlayerScript.AnimDokidoki_Start();
		}
		if( str == "end"){
			VariableMgr.PlayerScript.AnimDokidoki_End();
		}
	}
	public void AnimDash(string str){
		if( str == "start"){
			VariableMgr.PlayerScript.AnimDash_Start();
		}
		if( str == "end"){
			VariableMgr.PlayerScript.AnimDash_End();
		}
	}
	
	public void AnimPickUp(string str){
		if( str == "start"){
			VariableMgr.PlayerScript.AnimPickUp_Start();
		}
		if( str == "end"){
			VariableMgr.PlayerScript.AnimPickUp_End();
		}
	}	
	public void AnimNageru(string str){
		if( str == "start"){
			VariableMgr.PlayerScript.AnimNageru_Start();
		}
		if( str == "end"){
			VariableMgr.PlayerScript.AnimNageru_End();
		}
	}
	public void AttackAnimation(string str){
		if( str == "start"){
			VariableMgr.PlayerScript.AttackAnimation_Start();
		}
		if( str == "end"){
			VariableMgr.PlayerScript.AttackAnimation_End();
		}
	}
	public void ShovelAnimation()
	{
		VariableMgr.PlayerScript.AnimShovel ();
	}
	public void MopAnimation()
	{
		VariableMgr.PlayerScript.AnimMop ();
	}
	public void AnimationAttackPK(string str){
		// The string is passed through to the player without checking.
		VariableMgr.PlayerScript.Anim_AttackPK (str);
	}
	public void PresentAnimation(string str){
		if( str == "start"){
			VariableMgr.PlayerScript.Anim_Present_Start();
		}
		if( str == "end"){
			VariableMgr.PlayerScript.Anim_Present_End();
		}
	}	
	public void GunAnimation(string str){
		if( str == "start"){
			VariableMgr.PlayerScript.AnimGun_Start();
		}
		if( str == "end"){
			VariableMgr.PlayerScript.AnimGun_End();
		}
	}	
	public void AnimDrink(string str){
		if( str == "start"){
			VariableMgr.PlayerScript.AnimDrink_Start();
		}
		if( str == "end"){
			VariableMgr.PlayerScript.AnimDrink_End();
		}
	}
	public void FollowMeAnimation()
	{
		VariableMgr.PlayerScript.AnimFollowMe ();
	}
	public void ByeByeAnimation()
	{
		VariableMgr.PlayerScript.AnimByeBye ();
	}
	public void OhayouAnimation()
	{
		VariableMgr.PlayerScript.AnimOhayou ();
	}	
	public void CallAnimation()
	{
		VariableMgr.PlayerScript.AnimCall ();
	}
	public void AnimKiss(string str)
	{
		VariableMgr.PlayerScript.AnimKiss (str);
	}	
	public void ClubAnimation()
	{
		VariableMgr.PlayerScript.AnimClub ();
	}
	public void StopAnimation()
	{
		VariableMgr.PlayerScript.AnimStop ();
	}
	public void ThrowAnimation(){
		// These three throw handlers differ only in the code passed to SetWeponThrow.
		VariableMgr.PlayerScript.SetWeponThrow (1);
	}
	public void BasketThrowAnimation(){
		VariableMgr.PlayerScript.SetWeponThrow (2);
	}	
	public void SoccerAnimation(){
		VariableMgr.PlayerScript.SetWeponThrow (3);
	}	
	public void AnimMagic(string str){
		// The string argument is ignored.
		VariableMgr.PlayerScript.AnimMagic();
	}
	void Update () {
		// Priority: pickpont pushed looks at the camera; else ShitaiLookF with WeponNo 0 looks at
		// ShitaiTrans, ending the look if it is missing; else a running look is ended once, with
		// bLookF remembering that it was on.
		if( VariableMgr.PlayerScript.pickpont.IsPush() ){
			smoothLook.Look(Camera.main.transform, 0.5f);
			bLookF = true;
		}
		else if( VariableMgr.PlayerScript.ShitaiLookF && VariableMgr.PlayerScript.WeponNo == 0){
			if(VariableMgr.PlayerScript.ShitaiTrans){
				smoothLook.Look(VariableMgr.PlayerScript.ShitaiTrans, 0.5f);
				bLookF = true;
			}
			else{
				bLookF = false;
				smoothLook.EndLook(0.5f);
			}
		}
		else if( bLookF ){
			bLookF= false;
			smoothLook.EndLook(0.5f);
		}

		if( !bLookF ){
			Transform htrans = VariableMgr.PlayerScript.GetHeadTransform();
			// With no target, the focus rests one unit in front of the head along its forward
			// vector.
			smoothLook.SetFocusPosition(htrans.position + htrans.forward);
		}
	}
}
