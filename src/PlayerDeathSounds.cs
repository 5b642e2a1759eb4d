/*
 * Maps each death number from the player-death event to a set of clips played through the
 * SoundPlayerMultiple on this object. Most cases layer an impact or effect clip with a
 * high-pitched scream. Each clip takes its own pooled source, so the clips overlap. Numbers 0 and
 * 5 play nothing. Any number without a case falls to the default, which plays the scream and the
 * death clip within minMaxPitchRange.
 */
using UnityEngine;

public class PlayerDeathSounds : MonoBehaviour
{
    public AudioClip deathSound;
    public AudioClip screamSound;
    public AudioClip laserSound;
    public AudioClip lavaSound;
    public AudioClip sawSound;
    public AudioClip acidSound;
    public AudioClip flameDeathSound;
    public AudioClip crusherDeath;
    public Vector2 minMaxPitchRange = new Vector2(0.8f, 1.2f);
    SoundPlayerMultiple soundPlayer;

    void OnEnable ()
    {
		EventManager.onPlayerDeath += PlaySoundOnDeath;
	}
    void OnDisable ()
    {
		EventManager.onPlayerDeath -= PlaySoundOnDeath;
	}
    void Awake()
    {
        soundPlayer = GetComponent<SoundPlayerMultiple>();
    }
	void Start () 
    {
	}
	/// <summary>
	/// A scream pitch of 2.2 to 2.5 plays the clip at more than twice speed, over an octave higher.
	/// </summary>
	void PlaySoundOnDeath (int number)
	{
		switch (number)
		{
		// Fall out of level
		case 0:
			break;
		// Fall DEAD
		case 1:
		case 2:
        case 6:
        case 7:
        case 12:
        case 15:
        case 16:
        case 17:
        case 18:
			// All these numbers share one clip pair, with wider pitch ranges than the
			// minMaxPitchRange field.
			soundPlayer.PlaySoundRandomPitch (deathSound, 0.8f, 1.5f);
			soundPlayer.PlaySoundRandomPitch (screamSound, 2.5f, 3f);
			break;
		// Laser
		case 3:
			// The two-argument overload also sets the pooled source's volume to 0.56.
			soundPlayer.PlaySound (laserSound, 0.56f);
			soundPlayer.PlaySoundRandomPitch (screamSound, 2.2f, 2.5f);
			break;
		// Lava
		case 4:
			soundPlayer.PlaySound (lavaSound);
			soundPlayer.PlaySoundRandomPitch (screamSound, 2.2f, 2.5f);
			break;
		// KillVolume colliders
		case 5:
			break;
		// Exit disengaged
		case 8:
			soundPlayer.PlaySoundRandomPitch (deathSound, minMaxPitchRange.x, minMaxPitchRange.y);
			soundPlayer.PlaySoundRandomPitch (screamSound, 2.2f, 2.5f);
			break;
		// Saw kill 
		case 9:
			// Four-argument overload: pitch between 1 and 1.1 at volume 0.56.
			soundPlayer.PlaySoundRandomPitch (sawSound, 1f, 1.1f, 0.56f);
			soundPlayer.PlaySoundRandomPitch (screamSound, 2.2f, 3f);
			break;
		// Acid kill
		case 10:
			soundPlayer.PlaySoundRandomPitch (acidSound, minMaxPitchRange.x, minMaxPitchRange.y);
			soundPlayer.PlaySoundRandomPitch (deathSound, minMaxPitchRange.x, minMaxPitchRange.y);
			soundPlayer.PlaySoundRandomPitch (screamSound, 2.2f, 2.5f);
			break;
	    // Flame Thower kill
	    case 11:
			soundPlayer.PlaySoundRandomPitch (flameDeathSound, 0.9f, 1.1f, 0.75f);
            soundPlayer.PlaySoundRandomPitch (screamSound, 2.2f, 2.5f);
            break;
	   // Teleport composition
	   case 13:
			soundPlayer.PlaySoundRandomPitch (deathSound, minMaxPitchRange.x, minMaxPitchRange.y);
			soundPlayer.PlaySoundRandomPitch (screamSound, 2.2f, 2.5f);
			break;
	   // Crusher
	   case 14:
			soundPlayer.PlaySoundRandomPitch (crusherDeath, minMaxPitchRange.x, minMaxPitchRange.y, 0.75f);
			soundPlayer.PlaySoundRandomPitch (deathSound, minMaxPitchRange.x, minMaxPitchRange.y);
			soundPlayer.PlaySoundRandomPitch (screamSound, 2.2f, 2.5f);
			break;
		// Any number without a case, negative numbers included, plays the scream first and then
		// the death clip.
		default:
			soundPlayer.PlaySoundRandomPitch (screamSound, minMaxPitchRange.x, minMaxPitchRange.y);
			soundPlayer.PlaySoundRandomPitch (deathSound, minMaxPitchRange.x, minMaxPitchRange.y);
			break;
		}
	}
}
