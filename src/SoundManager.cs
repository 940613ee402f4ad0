/*
 * Central audio controller that marks itself to survive scene loads and sends sound requests to
 * one of several AudioSources. The AudioSource on its own GameObject carries the background music,
 * gamePlayEffectsSource plays one-shot effects, rainthunderSoundSource carries rain,
 * runSoundSource carries run and swim sounds, and healthSoundSource plays whatever clip it already
 * holds. Most requests arrive through PlaySound, which reads the current state from the
 * GameManager singleton, so callers must set that state before calling. Start applies the stored
 * UserPrefs.isSound setting, and the mute methods change it afterwards.
 */
using UnityEngine;

public class SoundManager : SingeltonBase<SoundManager>
{
		public AudioClip levelUpSound, buttonClickSound;
		public AudioClip menuBGSound;
		public AudioClip gamePlayBGSound, levelCompleteSound, levelFailSound, upgradeSound, screamSound, grabEatSound, nightBGSound, thunderSound,rainSound;
		public AudioClip meow, eat,playerRunSound,attackSound,waterSplashSound,hitSound;
		public AudioClip runSound, swimSound;
		public AudioClip man, boy, girl;
		public AudioClip coin1, coin2, coin3, gem,decorationProp;
		public AudioClip sheep, deer, chicken, wolf, cow, bear, lion, crocodile;
		public AudioClip GunShot, preyDeath, challengeArea;
		public AudioSource gamePlayEffectsSource, BackgroundSoundSource, rainthunderSoundSource, runSoundSource,healthSoundSource;

		bool isGamePlaySound = false;
		/// <summary>
		/// Chooses the first music track in Start: true starts with the menu music, false goes
		/// straight to the gameplay music.
		/// </summary>
		public bool isDualSound;

		/// <summary>
		/// Picks the starting track, mutes the music and four other sources when the stored
		/// preference is off, and then starts the music.
		/// </summary>
		void Start ()
		{
	
				DontDestroyOnLoad (this);
						if (isDualSound) {
								GetComponent<AudioSource> ().clip = menuBGSound;
								isGamePlaySound = false;
						} else {
								GetComponent<AudioSource> ().clip = gamePlayBGSound;
								isGamePlaySound = true;
						}
		
		
		if(!UserPrefs.isSound)
		{
			GetComponent<AudioSource>().mute = true;
			gamePlayEffectsSource.mute=true;
			BackgroundSoundSource.mute=true;
			runSoundSource.mute=true;
			healthSoundSource.mute=true;
		}
		
				// Play restarts a clip from its beginning, so it is only called when the music
				// source is silent.
				if (!GetComponent<AudioSource> ().isPlaying) {
						GetComponent<AudioSource> ().Play ();
				}
		
		}
		
		/**********Cat Sound*********/
		
		public void playCatSound (int soundEffectID)
		{

				// ID 0 plays meow and ID 1 plays eat; any other ID plays nothing, as in the other
				// ID-based methods below.
				switch (soundEffectID) {
				case 0:
						gamePlayEffectsSource.PlayOneShot (meow);
						break;
				case 1:			
						gamePlayEffectsSource.PlayOneShot (eat);
						break;
				}
		}
		
		/**********Human Sound*********/
		
		public void playHumanSound (int soundEffectID)
		{

				switch (soundEffectID) {
				case 0:
						gamePlayEffectsSource.PlayOneShot (man);
						break;
				case 1:			
						gamePlayEffectsSource.PlayOneShot (boy);
						break;
				case 2:			
						gamePlayEffectsSource.PlayOneShot (girl);
						break;
				}
		}	


		/**********Collectible Sound*********/
		
		public void playCollectibleSound (int soundEffecID)
		{
		
				switch (soundEffecID) {
				case 0:
						gamePlayEffectsSource.PlayOneShot (coin1);
						break;
				case 1:			
						gamePlayEffectsSource.PlayOneShot (coin2);
						break;
				case 2:
						gamePlayEffectsSource.PlayOneShot (coin3);
						break;
				case 3:
						gamePlayEffectsSource.PlayOneShot (gem);
						break;
				case 4:
						gamePlayEffectsSource.PlayOneShot (decorationProp);
						break;			
				}
		}	
		
		/**********BreakableSound*********/
		
		public void playBreakableSound (int soundEffectID)
		{
				
		}

		/**********AnimalSound*********/
		
		public void playAnimalSound (int soundEffectID)
		{
		
				// Each call plays its clip only while gamePlayEffectsSource reports that it is not
				// playing, which keeps animal calls from being started on a busy source. IDs 0 to
				// 6 play sheep, deer, wolf, bear, crocodile, lion and cow in that order.
				switch (soundEffectID) {
				case 0:
						if (!gamePlayEffectsSource.isPlaying) {
								gamePlayEffectsSource.PlayOneShot (sheep);
						}
						break;
				case 1:			
						if (!gamePlayEffectsSource.isPlaying) {
								gamePlayEffectsSource.PlayOneShot (deer);
						}
						break;
				case 2:
						if (!gamePlayEffectsSource.isPlaying) {
								gamePlayEffectsSource.PlayOneShot (wolf);
						}
						break;
				case 3:
						if (!gamePlayEffectsSource.isPlaying) {
								gamePlayEffectsSource.PlayOneShot (bear);
						}
						break;
				case 4:
						if (!gamePlayEffectsSource.isPlaying) {
								gamePlayEffectsSource.PlayOneShot (crocodile);
						}
						break;
				case 5:			
						if (!gamePlayEffectsSource.isPlaying) {
								gamePlayEffectsSource.PlayOneShot (lion);
						}
						break;
				case 6:
						if (!gamePlayEffectsSource.isPlaying) {
								gamePlayEffectsSource.PlayOneShot (cow);
						}
						break;	
				}
		}
		
		/**********SpellStartSound*********/
		
		public void playSpellStartSound (int soundEffectID)
		{
		
				
				
		}
		
		/**********SpellEndSound*********/
		
		public void playSpellEndSound (int soundEffectID)
		{
		
		
				
		}
		
		/**********NonLivingSound*********/
		
		public void playNonLivingSound (int soundEffectID)
		{
				
				
		}

		public void PlayGunShot ()
		{
				gamePlayEffectsSource.PlayOneShot (GunShot);
		}

		public void PlaySound ()
		{

				// Behaviour depends entirely on the state last stored in GameManager. A state with
				// no case here, such as GAMEPLAYSOUND, produces no sound from this method.
				switch (SingeltonBase<GameManager>.Instance.GetSoundState ()) {
				case GameManager.SoundState.BUTTONCLICKSOUND:
						ButtonClickSound ();
						break;
				case GameManager.SoundState.MUTESOUND:
						MuteSound ();
			
						break;
				case GameManager.SoundState.UNMUTESOUND:
						UnMuteSound ();
			
						break;
				// MUTEMUSIC silences everything, because MuteMusic also calls MuteSound.
				case GameManager.SoundState.MUTEMUSIC:
						MuteMusic ();
			
						break;
				case GameManager.SoundState.UNMUTEMUSIC:
						UnMuteMusic ();
			
						break;
				case GameManager.SoundState.LEVELUPSOUND:
						gamePlayEffectsSource.PlayOneShot (levelUpSound);
			
						break;
				case GameManager.SoundState.PLAYERRUNSOUND:
						gamePlayEffectsSource.PlayOneShot (playerRunSound);
			
						break;
				case GameManager.SoundState.PREYDEATHSOUND:
						gamePlayEffectsSource.PlayOneShot (preyDeath);
						break;
						
				case GameManager.SoundState.PLAYERATTACKSOUND:
						gamePlayEffectsSource.PlayOneShot (attackSound);
						
						break;
								
				case GameManager.SoundState.DIGSOUND:

			
						break;
						
				case GameManager.SoundState.WATERSPLASHSOUND:
						gamePlayEffectsSource.PlayOneShot (waterSplashSound);
						break;
								
				case GameManager.SoundState.SCREAMSOUND:
						// Unlike the other effects, the scream replaces the source's clip and uses
						// Play. The isPlaying guard stops a scream that is still running from
						// being restarted.
						if (!gamePlayEffectsSource.isPlaying) {
								gamePlayEffectsSource.clip = screamSound;
								gamePlayEffectsSource.Play ();
						}
						break;
		
				case GameManager.SoundState.HITSOUND:
	
						gamePlayEffectsSource.PlayOneShot (hitSound);
			
						break;
				case GameManager.SoundState.UPGRADESOUND:
						gamePlayEffectsSource.PlayOneShot (upgradeSound);
						break;
				case GameManager.SoundState.THUNDERSOUND:
			
			
						gamePlayEffectsSource.PlayOneShot (thunderSound);
			
						break;
				case GameManager.SoundState.RAINSOUND:
			
			
						// Starting the rain also lowers the music to 0.3 volume until
						// stopRainSound is called.
						playRainSound ();
			
						break;
			
				case GameManager.SoundState.LEVELCOMPLETIONSOUND:
			
			
						gamePlayEffectsSource.PlayOneShot (levelCompleteSound);
			
						break;
			
				case GameManager.SoundState.LEVELFAIL:
						
						gamePlayEffectsSource.PlayOneShot(levelFailSound);
			
						break;
				case GameManager.SoundState.GRABEATSOUND:
			
						gamePlayEffectsSource.PlayOneShot(grabEatSound);
			
						break;
	
				case GameManager.SoundState.NIGHTBGSOUND:
			
						PlayNightBGSound ();
			
						break;

				case GameManager.SoundState.MENUSOUND:
			
						PlayMenuBGSound ();
			
						break;
				}
		}
		
		
		/// <summary>
		/// Only MENUSOUND and GAMEPLAYSOUND are handled, and either one restarts its music track
		/// from the beginning. Every other state is ignored.
		/// </summary>
		public void setGameLevelSounds (GameManager.SoundState soundState)
		{
				if (soundState == GameManager.SoundState.MENUSOUND) {
						PlayMenuBGSound ();
				} else if (soundState == GameManager.SoundState.GAMEPLAYSOUND) {
						PlayGamePlaySound ();
				}
		}

		void ButtonClickSound ()
		{
				gamePlayEffectsSource.PlayOneShot (buttonClickSound);
		}

		/// <summary>
		/// Leaves the music source and the rain source as they are. This way MuteMusic can mute the
		/// music separately and still reuse this method for the rest.
		/// </summary>
		void MuteSound ()
		{
				BackgroundSoundSource.mute = true;
				gamePlayEffectsSource.mute = true;
				runSoundSource.mute=true;
				healthSoundSource.mute=true;
		}

		void UnMuteSound ()
		{
				BackgroundSoundSource.mute = false;
				gamePlayEffectsSource.mute = false;
				runSoundSource.mute = false;
				healthSoundSource.mute=false;
		}

		public void MuteMusic ()
		{
				GetComponent<AudioSource> ().mute = true;
				MuteSound ();
		}

		public void UnMuteMusic ()
		{
		
				GetComponent<AudioSource> ().mute = false;
				UnMuteSound ();
		}

		/// <summary>
		/// Does the same as MuteMusic but keeps gamePlayEffectsSource audible, so effects still
		/// play while music and loops are silent.
		/// </summary>
		public void muteMusicExceptEffectSource ()
		{
				GetComponent<AudioSource> ().mute = true;
				BackgroundSoundSource.mute = true;
				runSoundSource.mute=true;
				healthSoundSource.mute=true;
		}

		void PlayMenuBGSound ()
		{
				GetComponent<AudioSource> ().clip = menuBGSound;
				GetComponent<AudioSource> ().Play ();
		}

		void PlayGamePlaySound ()
		{
				GetComponent<AudioSource> ().clip = gamePlayBGSound;
				GetComponent<AudioSource> ().Play ();
		}

		void dontPlaySound ()
		{
				GetComponent<AudioSource> ().Stop ();
		}

		void playRainSound ()
		{
				rainthunderSoundSource.GetComponent<AudioSource> ().clip = rainSound;
				rainthunderSoundSource.GetComponent<AudioSource> ().Play ();
		
				// The music is set to a fixed 0.3 volume here. stopRainSound later sets it to 1
				// whatever it was before the rain began.
				GetComponent<AudioSource> ().volume = 0.3f;
		}


		void PlayNightBGSound ()
		{
				GetComponent<AudioSource> ().clip = nightBGSound;
				GetComponent<AudioSource> ().Play ();
		}

		public void stopRainSound ()
		{
				rainthunderSoundSource.GetComponent<AudioSource> ().Stop ();
				// The music comes back to full volume once the rain is gone.
				GetComponent<AudioSource> ().volume = 1f;
		}

		public void playRunSound ()
		{
				// The clip comparison works as an "already playing" flag. Calling this method
				// every frame leaves the sound running instead of restarting it. Run and swim
				// share runSoundSource, so switching between them replaces one with the other.
				if (runSoundSource.clip != runSound) {
						runSoundSource.clip = runSound;
						runSoundSource.Play ();
				}
		}

		public void playHealthSound ()
		{
				// Plays the clip assigned to healthSoundSource. The guard lets repeated calls
				// leave a running sound untouched.
				if (!healthSoundSource .isPlaying) {
						healthSoundSource.Play ();
				}
		}

		public void stopHealthSound(){

				healthSoundSource.Stop ();

}

		public void playSwimSound ()
		{
				if (runSoundSource.clip != swimSound) {
						runSoundSource.clip = swimSound;
						runSoundSource.Play ();
				}
		}

		public void stopRunSound ()
		{
				// Clearing the clip resets the flag checked in playRunSound and playSwimSound, so
				// the next call to either one starts its sound again.
				runSoundSource.clip = null;
				runSoundSource.Stop ();
		}
}
