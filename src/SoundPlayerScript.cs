/*
 * Plays sound effects as one-shots through the AudioSource on the listnerr object, and other
 * scripts reach it through a static instance, as MenuHandler does for button clicks. The first
 * instance to run Start claims that static, and any later one destroys its own GameObject.
 */
using UnityEngine;

public class SoundPlayerScript : MonoBehaviour {

	/// <summary>
	/// Set only in Start, so it stays null until the first instance's Start has run.
	/// </summary>
	public static SoundPlayerScript instance=null;

	public AudioClip buttonSound;
	public AudioClip ArrowShootSound;
	public AudioClip BombExplosion;
	public AudioClip playerHitsound;
	public AudioClip DeathSoundPlayer;
	public AudioClip hammerThrow;
	public AudioClip enemyHitSound;
	public AudioClip hitWithWall;
	public AudioClip[] enemyDeathSounds;
	public AudioClip singlePunchHammer;
	public GameObject listnerr;

	void Start () 
	{
		if(instance==null)
			instance=this;
		else 
			Destroy(gameObject);
	}

	void Update () {
	
	}

	public void Play_ExplosionSound()
	{
		listnerr.GetComponent<AudioSource>().PlayOneShot(BombExplosion);
	}

	public void Play_HitWithWallSound()
	{

		listnerr.GetComponent<AudioSource>().PlayOneShot(hitWithWall);
	}

	public void PlayButtonClickSound()
	{
		listnerr.GetComponent<AudioSource>().PlayOneShot(buttonSound);
	}

	public void Play_arrowShootSound()
	{
		listnerr.GetComponent<AudioSource>().PlayOneShot(ArrowShootSound);
	}

	public void Play_EnemyHitSound(AudioClip cl)
	{
		listnerr.GetComponent<AudioSource>().PlayOneShot(cl);
	}

	public void PlayMyDeathSound()
	{

		listnerr.GetComponent<AudioSource>().PlayOneShot(DeathSoundPlayer);
	}

	public void PlayPLayerHithSound()
	{

		listnerr.GetComponent<AudioSource>().PlayOneShot(playerHitsound);
	}

	public void Play_EnemyDeathSound()
	{
		print("Enemy Deah Sound is playing");
		// Random.Range with int arguments excludes the maximum, so it picks an index from 0 to
		// Length minus 1 and any clip in the array can play.
		listnerr.GetComponent<AudioSource>().PlayOneShot(enemyDeathSounds[Random.Range(0,enemyDeathSounds.Length)]);
	}

	public void StopTypeWriterSound()
	{
		// Stops everything the shared AudioSource is playing, including one-shots started by the
		// other methods.
		listnerr.GetComponent<AudioSource>().Stop();
	}

	public void Play_HammerThrowSound()
	{

		listnerr.GetComponent<AudioSource>().PlayOneShot(hammerThrow);
	}

	public void Play_EnemyHitSound()
	{

		listnerr.GetComponent<AudioSource>().PlayOneShot(enemyHitSound);
	}

	public void Play_SinglePunchHammer()
	{

		listnerr.GetComponent<AudioSource>().PlayOneShot(singlePunchHammer);
	}

}
