using UnityEngine;

/// <summary>
/// Counts down the bomb, shows it as minutes:seconds and raises OnTimerExplode with "Defuse" or
/// "Explode".
/// </summary>
public class Timer : MonoBehaviour {

	public double WireCountdownRate = 1f;
	public double Countdown = 240.0f;
	public double initCountdown = 240.0f; 

	/// <summary>
	/// EndCondition matches these outcome strings exactly, so renaming one breaks the ending
	/// screens.
	/// </summary>
	public delegate void TimerExplodeEvent(string Outcome);
	public static event TimerExplodeEvent OnTimerExplode;
	public GameObject Exploder;
	public GameObject Bomb;
	public GameObject Fuse;
	public GameObject PostFuse;
	public bool Exploded;
	public bool Reset; //If false, bomb will run out of time, if true the timer will loopback and always reset.

	public Color TimerNormal;
	public Color TimerLow;

	public double Beeptimer = 1.0f;
	public double BeepReset = 1.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Debug key: each frame P is held removes a whole second.
		if (Input.GetKey (KeyCode.P)) {
			Countdown -= 1 ;
		}

		if(Countdown < 1.0f && !Exploded)					// if the timer is below one second (and we haven't exploded yet)
		{
			// Reset makes a practice bomb loop back to initCountdown instead of exploding.
			if(Reset)
			{
				Countdown = initCountdown;
			}
			else
			{
				//Explode outside of the testing bomb.
				Explode(); 
			}
		}
		else
		{
			if(!Exploded)
			{
				if(gameObject.GetComponent<TextMesh>().color == TimerNormal)		// if the timer is normal colored...
				{
					if(Countdown <= 20)												// if we're below 20 seconds...
					{
						gameObject.GetComponent<TextMesh>().color = TimerLow;		// turn it to our low color
					}
				}else
				{
					// Restores the normal colour when a Reset loop jumps back above 20 seconds.
					if(Countdown > 20)												// if we're entering a restart phase...
					{
						gameObject.GetComponent<TextMesh>().color = TimerNormal;		// turn our timer to its normal color
					}
				}

				// Example: 125.7 shows as "2:05"; the extra zero keeps the seconds at two digits.
				if((int)Countdown % 60 < 10)										// if the amount of seconds is less than 10...
					gameObject.GetComponent<TextMesh>().text = ((int)(Countdown / 60)) + ":0" + ((int)(Countdown % 60));
				else								
					gameObject.GetComponent<TextMesh>().text = ((int)(Countdown / 60)) + ":" + ((int)(Countdown % 60));

				// WireCountdownRate scales the drain; at 100 after a wrong wire, 240 seconds run
				// out in 2.4.
				Countdown -= Time.deltaTime * WireCountdownRate;				// count down
				Beeptimer -= Time.deltaTime;
			}

		}

		// Beeptimer only falls while not Exploded, so beeping stops after an ending.
		if(Beeptimer <= 0.0f)
		{
			gameObject.GetComponent<AudioSource>().Play();
			Beeptimer = BeepReset; 
		}
	}
	
	public void Defuse()
	{
		// A bomb that has already exploded can't be defused by the wires cut after it.
		if(Exploded)
			return;
		gameObject.GetComponent<AudioSource>().mute = true;
		Bomb.GetComponent<AudioSource>().mute = true;
		// Exploded also marks a defuse, which stops Update's countdown and blocks a later Explode.
		Exploded = true;
		Fuse.GetComponent<ParticleSystem>().Stop();
		if(OnTimerExplode != null)
			OnTimerExplode("Defuse");
	}	
	
	public void Explode()
	{
		// The guard makes the explosion and its event happen only once.
		if(!Exploded)
		{
			gameObject.GetComponent<TextMesh>().text = "  ( ͡° ͜ʖ ͡°)";
			gameObject.GetComponent<TextMesh>().fontSize = 15;
			gameObject.GetComponent<AudioSource>().mute = true;
			Bomb.GetComponent<AudioSource>().mute = true;
			Exploder.GetComponent<AudioSource>().Play();
			Fuse.GetComponent<ParticleSystem>().Stop();
			PostFuse.GetComponent<ParticleSystem>().Play();
			Exploded = true;
			Exploder.GetComponent<ScreenShake>().shake = 2.0f;
			if(OnTimerExplode != null)
				OnTimerExplode("Explode");
		}
	}
	
	//Used to make the bomb run out of time.
	public void WrongWire()
	{
		// Clears Reset too, so even a looping bomb explodes after a wrong wire.
		WireCountdownRate = 100f;
		if(Reset)
		{
			Reset = false;
		}
	}
	
}
