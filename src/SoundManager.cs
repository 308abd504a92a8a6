/*
 * Plays background music on this object's own AudioSource and effects on three assigned sources.
 * Start picks the first music clip and applies the saved sound setting; after that, other code
 * sets a sound state on GameManager and calls PlaySound, which performs that one request and then
 * switches the music between menu and gameplay clips to fit the current game state. PlayPreySound
 * plays an animal cry chosen by number.
 */
using UnityEngine;

public class SoundManager : SingeltonBase<SoundManager> {

		public AudioClip levelUpSound;
		public AudioClip buttonClickSound;
		public AudioClip menuBGSound;
		public AudioClip gamePlayBGSound;
		public AudioClip questCompletionSound;
		public AudioClip upgradeSound;
		public AudioClip nightBGSound;
		public AudioClip thunderSound;
		public AudioClip rainSound;
		public AudioClip playerDeathSound;
		public AudioClip playerRunSound;
		public AudioClip stingBombSound;
		public AudioClip eatPreySound;
		public AudioClip attackSound;
		public AudioClip digSound;
		public AudioClip waterSplashSound;
		public AudioClip healthDownSound;
		public AudioClip hitSound;
	
		public AudioClip lionRoarSound;
		public AudioClip bearGrowlSound;
		public AudioClip zebraSound;
		public AudioClip buffaloSound;
		public AudioClip wolfSound;
		public AudioClip foxSound;
		public AudioClip deerSound;
		public AudioClip annacondaSound;
		public AudioClip wildCatSound;
		public AudioClip ratSound;
		public AudioClip rabbitSound;
		public AudioClip rhinoSound;
		public AudioClip elephantSound;
		public AudioClip sheepSound;
		public AudioClip stagSound;
		public AudioClip goatSound;
		
		public AudioSource gamePlayEffectsSource;
		public AudioSource vehicleEngineSoundSource;
		public AudioSource rainthunderSoundSource;

		/// <summary>
		/// When true, music switches between menu or night music and gameplay music as the game
		/// state changes; when false, gameplay music plays throughout.
		/// </summary>
		public bool isDualSound = true;
		/// <summary>
		/// True while the gameplay clip is loaded, so PlaySound restarts the music only when the
		/// wanted clip actually changes.
		/// </summary>
		private bool isGamePlaySound;

		void Start () {
				DontDestroyOnLoad (this);
				if (isDualSound) {
						// Requires an object tagged DayNightManager with a DayNightController in
						// the scene; at night the menu music is the night clip.
						if(GameObject.FindGameObjectWithTag ("DayNightManager").GetComponent<DayNightController>().currentPhase == DayNightController.Phase.NIGHT){
								audio.clip = nightBGSound;
						}else{
								audio.clip = menuBGSound;
						}

						isGamePlaySound = false;
				} else {
						audio.clip = gamePlayBGSound;
						isGamePlaySound = true;
				}

				// A saved sound-off setting mutes music, effects and engine, but not the rain and
				// thunder source.
				if (!UserPrefs.isSound) {
						audio.mute = true;
						gamePlayEffectsSource.mute = true;
						vehicleEngineSoundSource.mute = true;
				}
		
				// Plays only if not already playing, so a clip already under way is not restarted.
				if (!audio.isPlaying) {
						audio.Play ();
				}	
		}

		public void PlayPreySound (int preyId) {
		// Ids 0 to 15 each map to one clip; any other id plays nothing.
		switch (preyId) {
				case 0 :
						gamePlayEffectsSource.PlayOneShot (lionRoarSound);
						break;
				case 1 :
						gamePlayEffectsSource.PlayOneShot (bearGrowlSound);
						break;
				case 2 :
						gamePlayEffectsSource.PlayOneShot (zebraSound);
						break;
				case 3 :
						gamePlayEffectsSource.PlayOneShot (buffaloSound);
						break;
				case 4 :
						gamePlayEffectsSource.PlayOneShot (wolfSound);
						break;
				case 5 :
						gamePlayEffectsSource.PlayOneShot (foxSound);
						break;
				case 6 :
						gamePlayEffectsSource.PlayOneShot (deerSound);
						break;
				case 7 :
						gamePlayEffectsSource.PlayOneShot (annacondaSound);
						break;
				case 8 :
						gamePlayEffectsSource.PlayOneShot (wildCatSound);
						break;
				case 9 :
						gamePlayEffectsSource.PlayOneShot (ratSound);
						break;
				case 10 :
						gamePlayEffectsSource.PlayOneShot (rabbitSound);
						break;
				case 11 :
						gamePlayEffectsSource.PlayOneShot (rhinoSound);
						break;
				case 12 :
						gamePlayEffectsSource.PlayOneShot (elephantSound);
						break;
				case 13 :
						gamePlayEffectsSource.PlayOneShot (sheepSound);
						break;
				case 14 :
						gamePlayEffectsSource.PlayOneShot (stagSound);
						break;
				case 15 :
						gamePlayEffectsSource.PlayOneShot (goatSound);
						break;
				}
		}

		public void PlaySound () {
		// The request is read from GameManager, so callers set the sound state there before
		// calling; NONE does nothing here, but the music check below still runs.
		switch (GameManager.Instance.GetSoundState ()) {
		case GameManager.SoundState.BUTTONCLICKSOUND:
				ButtonClickSound ();
				break;
		// Mute and unmute act only on the effects and engine sources; music has its own pair of
		// states.
		case GameManager.SoundState.MUTESOUND:
				MuteSound ();
				break;
		case GameManager.SoundState.UNMUTESOUND:
				UnMuteSound ();
				break;
		case GameManager.SoundState.MUTEMUSIC:
				MuteMusic ();
				break;
		case GameManager.SoundState.UNMUTEMUSIC:
				UnMuteMusic ();
				break;
		case GameManager.SoundState.MENUSOUND:
				PlayMenuBGSound();
				break;
		case GameManager.SoundState.NIGHTBGSOUND:
				PlayNightBGSound();
				break;
		case GameManager.SoundState.LEVELUPSOUND:
				gamePlayEffectsSource.PlayOneShot (levelUpSound);
				break;
		case GameManager.SoundState.QUESTCOMPLETIONSOUND:
				gamePlayEffectsSource.PlayOneShot (questCompletionSound);
				break;
		case GameManager.SoundState.PLAYERDEATHSOUND:
				gamePlayEffectsSource.PlayOneShot (playerDeathSound);
				break;
		case GameManager.SoundState.PLAYERRUNSOUND:
				gamePlayEffectsSource.PlayOneShot (playerRunSound);
				break;
		case GameManager.SoundState.STINGBOMBSOUND:
				gamePlayEffectsSource.PlayOneShot (stingBombSound);
				break;
		case GameManager.SoundState.PREYEATSOUND:
				gamePlayEffectsSource.PlayOneShot (eatPreySound);
				break;
		case GameManager.SoundState.PLAYERATTACKSOUND:
				gamePlayEffectsSource.PlayOneShot (attackSound);
				break;
		case GameManager.SoundState.DIGSOUND:
				gamePlayEffectsSource.PlayOneShot (digSound);
				break;
		case GameManager.SoundState.WATERSPLASHSOUND:
				gamePlayEffectsSource.PlayOneShot (waterSplashSound);
				break;
		case GameManager.SoundState.PLAYERHEALTHDOWNSOUND:
				gamePlayEffectsSource.PlayOneShot (healthDownSound);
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
				playRainSound ();
				break;
		case GameManager.SoundState.NONE:
				break;
		}
     
		
		// Example: leaving MAINMENU for a gameplay state with isGamePlaySound false loads the
		// gameplay clip, sets the flag and starts it; later calls during gameplay change nothing
		// until a menu-type state returns.
		if (isDualSound) {
				if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.MAINMENU
						|| GameManager.Instance.GetCurrentGameState() == GameManager.GameState.LEVELSETTINGS
						|| GameManager.Instance.GetCurrentGameState() == GameManager.GameState.RATEUS
						|| GameManager.Instance.GetCurrentGameState() == GameManager.GameState.FAMILYMENU
						|| GameManager.Instance.GetCurrentGameState() == GameManager.GameState.EVOLVEMENU
						|| GameManager.Instance.GetCurrentGameState() == GameManager.GameState.STORE) {
					// Menu-type states switch back to menu or night music only if gameplay music
					// was loaded.
					if (isGamePlaySound) {
							if(GameObject.FindGameObjectWithTag ("DayNightManager").GetComponent<DayNightController>().currentPhase == DayNightController.Phase.NIGHT){
									audio.clip = nightBGSound;
							}else{
									audio.clip = menuBGSound;
							}

								isGamePlaySound = false;
								audio.Play ();
						}
				} else {
						if (false == isGamePlaySound) {
						audio.clip = gamePlayBGSound;
								isGamePlaySound = true;
								audio.Play ();
						}
				}
		} else {
				// Without dual music, the engine loop is stopped on returning to the main menu.
				if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.MAINMENU && vehicleEngineSoundSource.isPlaying) {
						vehicleEngineSoundSource.Stop ();
				}
		}
	}

	private void ButtonClickSound () {
		gamePlayEffectsSource.PlayOneShot (buttonClickSound);
	}

	private void MuteSound () {
		vehicleEngineSoundSource.mute = true;
		gamePlayEffectsSource.mute = true;
	}

	private void UnMuteSound () {
		vehicleEngineSoundSource.mute = false;
		gamePlayEffectsSource.mute = false;
	}

	private void MuteMusic () {
		audio.mute = true;
	}

	private void UnMuteMusic () {
		audio.mute = false;
	}

	private void PlayMenuBGSound () {
		// Replaces and restarts the music at once, leaving isGamePlaySound as it was.
		audio.clip = menuBGSound;
		audio.Play ();
	}

	private void dontPlaySound () {
		audio.Stop ();
	}

	private void playRainSound () {
		// Uses the AudioSource on the rain source's own GameObject and lowers the music to 0.3
		// volume, which stopRainSound leaves unchanged.
		rainthunderSoundSource.audio.clip = rainSound;
		rainthunderSoundSource.audio.Play ();
		audio.volume = 0.3f;
	}

	private void PlayNightBGSound () {
		// Same as PlayMenuBGSound but with the night clip, again without updating isGamePlaySound.
		audio.clip = nightBGSound;
		audio.Play ();
	}

	public void stopRainSound () {
		rainthunderSoundSource.audio.Stop ();
	}
}
