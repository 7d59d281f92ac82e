/*
 * Toggles a clip found under the button's parent on each press, subscribed while enabled. One
 * press plays it backwards from its end, the next plays it forwards, and played, exposed as
 * IsOpen, records which ran last.
 */
using UnityEngine;
using TouchScript.Gestures;

namespace Torvotor.TorvotorGUI
{
	public class UIAnimatedButtonClick : UIButtonSceneManagerClick
	{
		protected bool played;
		private Animation animation;

		public bool IsOpen{
			get{ return played; }
		}

		#region unity methods
		public override void OnEnable()
		{
			base.OnEnable();
			animation = transform.parent.GetComponentInChildren<Animation>();
			GetComponent<PressGesture>().Pressed += Pressed;
		}

		public override void OnDisable()
		{
			base.OnDisable();
			GetComponent<PressGesture>().Pressed -= Pressed;
		}

		#endregion

		#region methods

		/// <summary>
		/// Acts only when played is set: it runs the forward branch of PlayAnimation and clears
		/// played.
		/// </summary>
		public virtual void RewindAnimation(){
			if(played == true){
				animation[animation.clip.name].speed = 1;
				animation.Play(PlayMode.StopAll);
				played = false;
			}
		}

		#endregion

		#region handlers

		private void Pressed(object sender, System.EventArgs e)
		{
			PlayAnimation();
		}

		public void PlayAnimation(){
			if(played == true){
				animation[animation.clip.name].speed = 1;
				animation.Play(PlayMode.StopAll);
				played = false;
			}
			else{
				animation[animation.clip.name].speed = -1;
				// Reverse playback must start at the clip's end, so a 2-second clip starts at time
				// 2 and runs down to 0.
				animation[animation.clip.name].time = animation[animation.clip.name].length;
				animation.Play(PlayMode.StopAll);
				played = true;
			}
		}

		#endregion
	}
}
