/*
 * Holds the game's audio sources and clips, assigned in the inspector, and in Awake copies each
 * into a static field so the static methods below can play sounds from any script without a
 * reference to this component. Calls go to s_music for background tracks and to s_gg, s_enemy or
 * s_other for one-shot effects. Several methods pick one clip at random from a numbered set so
 * that repeated events sound varied. Every static method depends on Awake having run first; until
 * then the static sources are null and any call throws a NullReferenceException.
 */
using UnityEngine;

public class Aud : MonoBehaviour {

	/// <summary>
	/// Instance fields are filled in the inspector; the matching static fields are what the static
	/// methods actually read.
	/// </summary>
	public AudioSource music;
	public AudioSource pause;
	public AudioSource gg;
	public AudioSource enemy;
	public AudioSource other;
	/// <summary>
	/// Static copies of the sources above, set by Awake; if more than one instance of this
	/// component exists, the last one to wake overwrites them.
	/// </summary>
	public static AudioSource s_music;
	public static AudioSource s_pause;
	public static AudioSource s_gg;
	public static AudioSource s_enemy;
	public static AudioSource s_other;
	
	/// <summary>
	/// Music tracks; ToVictoryMusic, ToBossMucic and Win make these the clip of s_music rather than
	/// playing them as one-shots.
	/// </summary>
	public AudioClip flowers;
	public AudioClip pause_restart;
	public AudioClip win;
	public AudioClip boss;
	public static AudioClip _flowers;
	public static AudioClip _forest;
	public static AudioClip _swamp;
	public static AudioClip _junge;
	public static AudioClip _winter;
	public static AudioClip _lava;
	public static AudioClip _boss;
	public static AudioClip _pause_restart;
	public static AudioClip _win;


	/// <summary>
	/// Effects played on s_gg; the numbered damage and death clips are variant pools sampled at
	/// random by Damage and Death.
	/// </summary>
	public AudioClip blabla;
	public AudioClip jump;
	public AudioClip jumpDown;
	public AudioClip hit1;
	public AudioClip hit2;
	public AudioClip slide;
	public AudioClip enterflag;
	public AudioClip readyflag;
	public AudioClip damage1;
	public AudioClip damage2;
	public AudioClip damage3;
	public AudioClip damage4;
	public AudioClip damage5;
	public AudioClip damage6;
	public AudioClip damage7;
	public AudioClip damage8;
	public AudioClip deathfall;
	public AudioClip death1;
	public AudioClip death2;
	public AudioClip death3;
	public AudioClip death4;
	public AudioClip death5;
	public AudioClip death6;
	public AudioClip death7;
	public AudioClip death8;
	public AudioClip death9;
	public AudioClip death10;
	public static AudioClip _blabla;
	public static AudioClip _jump;
	public static AudioClip _jumpDown;
	public static AudioClip _hit1;
	public static AudioClip _hit2;
	public static AudioClip _slide;
	public static AudioClip _enterflag;
	public static AudioClip _readyflag;
	public static AudioClip _damage1;
	public static AudioClip _damage2;
	public static AudioClip _damage3;
	public static AudioClip _damage4;
	public static AudioClip _damage5;
	public static AudioClip _damage6;
	public static AudioClip _damage7;
	public static AudioClip _damage8;
	public static AudioClip _deathfall;
	public static AudioClip _death1;
	public static AudioClip _death2;
	public static AudioClip _death3;
	public static AudioClip _death4;
	public static AudioClip _death5;
	public static AudioClip _death6;
	public static AudioClip _death7;
	public static AudioClip _death8;
	public static AudioClip _death9;
	public static AudioClip _death10;

	/// <summary>
	/// Variant pools played on s_enemy, six clips for SmallDeath and nine for BigDeath.
	/// </summary>
	public AudioClip smalldeath1;
	public AudioClip smalldeath2;
	public AudioClip smalldeath3;
	public AudioClip smalldeath4;
	public AudioClip smalldeath5;
	public AudioClip smalldeath6;
	public AudioClip bigdeath1;
	public AudioClip bigdeath2;
	public AudioClip bigdeath3;
	public AudioClip bigdeath4;
	public AudioClip bigdeath5;
	public AudioClip bigdeath6;
	public AudioClip bigdeath7;
	public AudioClip bigdeath8;
	public AudioClip bigdeath9;
	public static AudioClip _smalldeath1;
	public static AudioClip _smalldeath2;
	public static AudioClip _smalldeath3;
	public static AudioClip _smalldeath4;
	public static AudioClip _smalldeath5;
	public static AudioClip _smalldeath6;
	public static AudioClip _bigdeath1;
	public static AudioClip _bigdeath2;
	public static AudioClip _bigdeath3;
	public static AudioClip _bigdeath4;
	public static AudioClip _bigdeath5;
	public static AudioClip _bigdeath6;
	public static AudioClip _bigdeath7;
	public static AudioClip _bigdeath8;
	public static AudioClip _bigdeath9;


	public AudioClip swish;
	public static AudioClip _swish;
	public AudioClip root1;
	public AudioClip root2;
	public AudioClip root3;
	public static AudioClip _root1;
	public static AudioClip _root2;
	public static AudioClip _root3;
	public AudioClip spearStuck;
	public static AudioClip _spearStuck;
	
	
	public AudioClip rockCollis;
	public static AudioClip _rockCollis;
	public AudioClip otrivRock;
	public static AudioClip _otrivRock;
	public AudioClip bigMeteoCollis;
	public static AudioClip _bigMeteoCollis;
	public AudioClip pshshsh;
	public static AudioClip _pshshsh;
	public AudioClip jumper;
	public static AudioClip _jumper;
	public AudioClip teleportInst;
	public static AudioClip _teleportInst;
	
	public AudioClip vjuh;
	public AudioClip appear;
	public AudioClip getgear;
	public AudioClip getpoison;
	public AudioClip getcoin;
	public AudioClip restartenter;
	public AudioClip expmeteor;
	public AudioClip flymeteor;
	public AudioClip instmeteor;
	public AudioClip drotic;
	public AudioClip flagsparcles;
	public AudioClip enemyhitted;
	public AudioClip wingsteelkus;
	public AudioClip wind;
	public AudioClip stonecollis;
	public AudioClip endplatform;
	public AudioClip fallingplatform;
	public static AudioClip _vjuh;
	public static AudioClip _appear;
	public static AudioClip _getgear;
	public static AudioClip _getpoison;
	public static AudioClip _getcoin;
	public static AudioClip _restartenter;
	public static AudioClip _expmeteor;
	public static AudioClip _flymeteor;
	public static AudioClip _instmeteor;
	public static AudioClip _drotic;
	public static AudioClip _flagsparcles;
	public static AudioClip _enemyhitted;
	public static AudioClip _wingsteelkus;
	public static AudioClip _wind;
	public static AudioClip _stonecollis;
	public static AudioClip _endplatform;
	public static AudioClip _fallingplatform;

	public AudioClip mechA05;
	public AudioClip mechB05;
	public static AudioClip _mechA05;
	public static AudioClip _mechB05;


	public AudioClip laserEnter;
	public AudioClip laserParry;
	public AudioClip laserCollis;
	public static AudioClip _laserEnter;
	public static AudioClip _laserParry;
	public static AudioClip _laserCollis;



	/// <summary>
	/// Copies each inspector reference into its static counterpart. Unity runs the Awake of active
	/// scene objects before any Start, so scripts calling these static methods from Start or later
	/// find the fields set, provided this object is active when the scene loads.
	/// </summary>
	void Awake () {  // Use this for initialization
		s_music = music;
		s_pause = pause;
		s_gg = gg;
		s_enemy = enemy;
		s_other = other;

		_flowers = flowers;
		_pause_restart = pause_restart;
		_win = win;
		_boss = boss;

		_blabla = blabla;
		_jump = jump;
		_jumpDown = jumpDown;
		_hit1 = hit1;
		_hit2 = hit2;
		_slide = slide;
		_enterflag = enterflag;
		_readyflag = readyflag;

		_damage1 = damage1;
		_damage2 = damage2;
		_damage3 = damage3;
		_damage4 = damage4;
		_damage5 = damage5;
		_damage6 = damage6;
		_damage7 = damage7;
		_damage8 = damage8;
		_deathfall = deathfall;

		_death1 = death1;
		_death2 = death2;
		_death3 = death3;
		_death4 = death4;
		_death5 = death5;
		_death6 = death6;
		_death7 = death7;
		_death8 = death8;
		_death9 = death9;
		_death10 = death10;

		_swish = swish;
		_root1 = root1;
		_root2 = root2;
		_root3 = root3;
		_spearStuck = spearStuck;

		_rockCollis = rockCollis;
		_otrivRock = otrivRock;
		_bigMeteoCollis = bigMeteoCollis;
		_pshshsh = pshshsh;
		_jumper = jumper;
		_teleportInst = teleportInst;

		_vjuh = vjuh;
		_appear = appear;
		_getgear = getgear;
		_getpoison = getpoison;
		_getcoin = getcoin;
		_restartenter = restartenter;
		_expmeteor = expmeteor;
		_flymeteor = flymeteor;
		_instmeteor = instmeteor;
		_drotic = drotic;
		_flagsparcles = flagsparcles;
		_enemyhitted = enemyhitted;
		_wingsteelkus = wingsteelkus;
		_wind = wind;
		_stonecollis = stonecollis;

		_endplatform = endplatform;
		_fallingplatform = fallingplatform;

		_smalldeath1 = smalldeath1;
		_smalldeath2 = smalldeath2;
		_smalldeath3 = smalldeath3;
		_smalldeath4 = smalldeath4;
		_smalldeath5 = smalldeath5;
		_smalldeath6 = smalldeath6;

		_bigdeath1 = bigdeath1;
		_bigdeath2 = bigdeath2;
		_bigdeath3 = bigdeath3;
		_bigdeath4 = bigdeath4;
		_bigdeath5 = bigdeath5;
		_bigdeath6 = bigdeath6;
		_bigdeath7 = bigdeath7;
		_bigdeath8 = bigdeath8;
		_bigdeath9 = bigdeath9;

		_mechA05 = mechA05;
		_mechB05 = mechB05;

		_laserEnter = laserEnter;
		_laserParry = laserParry;
		_laserCollis = laserCollis;
	}

	void Start () {



	}

	/// <summary>
	/// Switches the music to the victory track, loops it and forces volume back to 1, but only when
	/// that track is not already the current clip, so repeated calls do not restart it from the
	/// beginning.
	/// </summary>
	public static void ToVictoryMusic() {
		if (s_music.clip != _win) {
			s_music.clip = _win;
			s_music.Play();
			s_music.volume = 1;
			s_music.loop = true;
		}
	}

	/// <summary>
	/// Uses the same guard as ToVictoryMusic for the boss track: a call while the boss clip is
	/// already assigned leaves playback untouched.
	/// </summary>
	public static void ToBossMucic() {
		if (s_music.clip != _boss) {
			s_music.clip = _boss;
			s_music.Play();
			s_music.volume = 1;
			s_music.loop = true;
		}
	}

	/// <summary>
	/// Unlike ToVictoryMusic, this always restarts the victory track from its start and plays it
	/// once without looping.
	/// </summary>
	public static void Win() {
		s_music.clip = _win;
		s_music.Play();
		s_music.volume = 1;
		s_music.loop = false;
	}

	/// <summary>
	/// The float argument is passed to PlayOneShot as the volume scale, which multiplies the
	/// source's own volume; the same holds for every method below that takes one.
	/// </summary>
	public static void MechA05(float loud)
	{
		s_other.PlayOneShot(_mechA05, loud);
	}

	public static void MechB05(float loud)
	{
		s_other.PlayOneShot(_mechB05, loud);
	}

	public static void LaserEnter(float vol)
	{
		s_other.PlayOneShot(_laserEnter, vol);
	}

	public static void LaserParry(float vol)
	{
		s_other.PlayOneShot(_laserParry, vol);
	}

	public static void LaserCollis(float vol)
	{
		s_other.PlayOneShot(_laserCollis, vol);
	}

	/// <summary>
	/// Fixed scales such as 1.5f or 0.5f set how loud each effect sits relative to the others on
	/// the same source.
	/// </summary>
	public static void Jump()
	{
		s_gg.PlayOneShot(_jump, 1.5f);
	}
	

	public static void JumpDown()
	{
		s_gg.PlayOneShot(_jumpDown, 0.5f);
	}

	public static void Hit()
	{
		// Unity's integer Random.Range excludes its upper bound, so Range(0, 2) yields only 0 or
		// 1, giving each hit clip an even chance.
		int rand = Random.Range(0, 2);
		if (rand == 0) {
			s_gg.PlayOneShot(_hit1);
		} else {
			s_gg.PlayOneShot(_hit2);
		}
	}

	public static void Slide()
	{
		s_gg.PlayOneShot(_slide, 0.5f);
	}

	/// <summary>
	/// Picks one of ten death clips with equal chance and plays it on s_gg at half volume.
	/// </summary>
	public static void Death()
	{
		// Range(1, 11) returns 1 through 10, one value per case; a roll of 7, for example, plays
		// _death7, and no roll falls outside the switch.
		int rand = Random.Range(1, 11);
		switch (rand) {
		case 1:
			s_gg.PlayOneShot(_death1, 0.5f);
			break;
		case 2:
			s_gg.PlayOneShot(_death2, 0.5f);
			break;
		case 3:
			s_gg.PlayOneShot(_death3, 0.5f);
			break;
		case 4:
			s_gg.PlayOneShot(_death4, 0.5f);
			break;
		case 5:
			s_gg.PlayOneShot(_death5, 0.5f);
			break;
		case 6:
			s_gg.PlayOneShot(_death6, 0.5f);
			break;
		case 7:
			s_gg.PlayOneShot(_death7, 0.5f);
			break;
		case 8:
			s_gg.PlayOneShot(_death8, 0.5f);
			break;
		case 9:
			s_gg.PlayOneShot(_death9, 0.5f);
			break;
		case 10:
			s_gg.PlayOneShot(_death10, 0.5f);
			break;
		}
	}
	
	public static void DeathFall()
	{
		s_gg.PlayOneShot(_deathfall);
	}

	public static void Damage()
	{
		// Range(1, 9) returns 1 to 8, matching the eight damage cases, so each damage clip has a
		// one-in-eight chance.
		int rand = Random.Range(1, 9);
		switch (rand) {
		case 1:
			s_gg.PlayOneShot(_damage1, 0.5f);
			break;
		case 2:
			s_gg.PlayOneShot(_damage2, 0.5f);
			break;
		case 3:
			s_gg.PlayOneShot(_damage3, 0.5f);
			break;
		case 4:
			s_gg.PlayOneShot(_damage4, 0.5f);
			break;
		case 5:
			s_gg.PlayOneShot(_damage5, 0.5f);
			break;
		case 6:
			s_gg.PlayOneShot(_damage6, 0.5f);
			break;
		case 7:
			s_gg.PlayOneShot(_damage7, 0.5f);
			break;
		case 8:
			s_gg.PlayOneShot(_damage8, 0.5f);
			break;
		}
	}

	public static void GetCoin()
	{
		s_other.PlayOneShot(_getcoin, 0.5f);
	}

	public static void GetPoison()
	{
		// A volume scale of 1.8f plays this clip louder than the source's own volume setting.
		s_other.PlayOneShot(_getpoison, 1.8f);
	}

	public static void GetGear()
	{
		s_other.PlayOneShot(_getgear);
	}

	public static void SmallDeath()
	{
		// Range(1, 7) returns 1 to 6, one value per small-death clip; these play on s_enemy, so
		// enemy sounds and s_gg sounds use separate sources.
		int rand = Random.Range(1, 7);
		switch (rand) {
		case 1:
			s_enemy.PlayOneShot(_smalldeath1, 0.5f);
			break;
		case 2:
			s_enemy.PlayOneShot(_smalldeath2, 0.5f);
			break;
		case 3:
			s_enemy.PlayOneShot(_smalldeath3, 0.5f);
			break;
		case 4:
			s_enemy.PlayOneShot(_smalldeath4, 0.5f);
			break;
		case 5:
			s_enemy.PlayOneShot(_smalldeath5, 0.5f);
			break;
		case 6:
			s_enemy.PlayOneShot(_smalldeath6, 0.5f);
			break;
		}
	}

	public static void BigDeath()
	{
		// Range(1, 10) returns 1 to 9, one value per big-death clip.
		int rand = Random.Range(1, 10);
		switch (rand) {
		case 1:
			s_enemy.PlayOneShot(_bigdeath1, 0.5f);
			break;
		case 2:
			s_enemy.PlayOneShot(_bigdeath2, 0.5f);
			break;
		case 3:
			s_enemy.PlayOneShot(_bigdeath3, 0.5f);
			break;
		case 4:
			s_enemy.PlayOneShot(_bigdeath4, 0.5f);
			break;
		case 5:
			s_enemy.PlayOneShot(_bigdeath5, 0.5f);
			break;
		case 6:
			s_enemy.PlayOneShot(_bigdeath6, 0.5f);
			break;
		case 7:
			s_enemy.PlayOneShot(_bigdeath7, 0.5f);
			break;
		case 8:
			s_enemy.PlayOneShot(_bigdeath8, 0.5f);
			break;
		case 9:
			s_enemy.PlayOneShot(_bigdeath9, 0.5f);
			break;
		}
	}

	public static void EnemyDamage()
	{
		s_enemy.PlayOneShot(_enemyhitted, 0.5f);
	}

	public static void Appear()
	{
		// This is the only method here that checks its clip for null first, so it stays silent
		// when no appear clip was assigned instead of passing null to PlayOneShot.
		if (_appear != null) s_other.PlayOneShot(_appear);
	}

	public static void Wind()
	{
		s_other.PlayOneShot(_wind);
	}

	public static void Stone()
	{
		s_other.PlayOneShot(_stonecollis);
	}

	public static void MeteorInst()
	{
		s_other.PlayOneShot(_instmeteor, 0.4f);
	}

	public static void MeteorExp()
	{
		s_other.PlayOneShot(_expmeteor, 1.5f);
	}

	/// <summary>
	/// Plays two clips at once on two sources, the sparkle clip on s_other and the ready clip on
	/// s_gg; FlagEnter below does the same with the enter clip.
	/// </summary>
	public static void FlagReady()
	{
		s_other.PlayOneShot(_flagsparcles);
		s_gg.PlayOneShot(_readyflag);
	}
	
	public static void FlagEnter()
	{
		s_other.PlayOneShot(_flagsparcles);
		s_gg.PlayOneShot(_enterflag);
	}

	public static void Drotik()
	{
		s_other.PlayOneShot(_drotic, 0.7f);
	}

	public static void EndPlatformFalling()
	{
		s_other.PlayOneShot(_endplatform, 0.7f);
	}

	/// <summary>
	/// The volume comes from the caller, unlike EndPlatformFalling, which always uses 0.7f.
	/// </summary>
	public static void FallPlatform(float vol) {
		s_other.PlayOneShot(_fallingplatform, vol);
	}


	public static void RockCollis(float loud)
	{
		s_other.PlayOneShot(_rockCollis, loud);
	}

	public static void OtrivRock(float loud)
	{
		s_other.PlayOneShot(_otrivRock, loud);
	}

	public static void BigMeteoCollis(float loud)
	{
		s_other.PlayOneShot(_bigMeteoCollis, loud);
	}

	public static void Pshshshs(float loud)
	{
		s_other.PlayOneShot(_pshshsh, loud);
	}

	public static void Jumper(float loud)
	{
		s_other.PlayOneShot(_jumper, loud);
	}

	public static void TeleportInst2Stage(float loud)
	{
		s_other.PlayOneShot(_teleportInst, loud);
	}


	public static void SpearStuckInTree(float vol) {
		s_other.PlayOneShot(_spearStuck, vol);
	}

	public static void Roots(float vol) {
		// Range(1, 4) returns 1, 2 or 3, which picks one of the three root clips, played at the
		// caller's volume.
		int rand = Random.Range(1, 4);
		switch (rand) {
		case 1:
			s_other.PlayOneShot(_root1, vol);
			break;
		case 2:
			s_other.PlayOneShot(_root2, vol);
			break;
		case 3:
			s_other.PlayOneShot(_root3, vol);
			break;
		}
	}

	public static void RockSwish(float vol) {
		s_other.PlayOneShot(_swish, vol);
	}
}
