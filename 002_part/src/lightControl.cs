/*
 * Runs a four-light memory game over three levels: each level lights the lamps in a fixed order,
 * then the player must touch the same four lights in that order. Update starts a CustomUpdate
 * coroutine every frame, and each one waits two seconds before reading touches, stepping the light
 * playback and checking whether four inputs are stored. The levelNUpdate flags drive playback, the
 * levelN flags pick the sequence ControlLevel checks, and canPlay gates touch input between the
 * two. A full match moves to the next, faster level; any mistake clears the input and replays
 * level one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class lightControl : MonoBehaviour
{
	
	/// <summary>
	/// This class sets it true only when a playback ends; while it is false, touches are ignored.
	/// </summary>
	public bool canPlay;
	
	public Light light1;
	public Light light2;
	public Light light3;
	public Light light4;	
		
	/// <summary>
	/// Selects which stored sequence ControlLevel checks; each is set when that level's playback
	/// finishes.
	/// </summary>
	public bool level1;
	public bool level2;
	public bool level3;
	/// <summary>
	/// Seconds each light has been lit in the current playback; ControlLevel resets them to zero
	/// before the next playback.
	/// </summary>
	private float timer1;
	private float timer2;
	private float timer3;
	private float timer4;
	private bool level1Update;
	private bool level2Update;
	private bool level3Update;
	private bool finish;
	/// <summary>
	/// Shows the retry message after a wrong answer, until the next playback starts.
	/// </summary>
	private bool repeat;
	private bool gameStarted;
	
	public bool startGame;
	
	/// <summary>
	/// Target order per level, held as boxed ints; each matches the order in which its playback
	/// lights the lamps.
	/// </summary>
	public UnityScript.Lang.Array[] levels = new UnityScript.Lang.Array[3];
	/// <summary>
	/// Touched light numbers in order; 0 marks an empty slot, because lights are numbered 1 to 4.
	/// </summary>
	public int[] pushLigthContol = new int[4];
    /// <summary>
    /// Index of the last filled slot, -1 when empty; it is incremented before each write.
    /// </summary>
    public int indexArr = -1;
	
	private float scaledWidth;
	private float scaledHeight;	
	
	public void Start () 
	{
		levels[0] = new UnityScript.Lang.Array(new object[]{1,2,3,4});
		levels[1] = new UnityScript.Lang.Array(new object[]{2,1,4,3});
		levels[2] = new UnityScript.Lang.Array(new object[]{4,1,3,2});
		
		light1.intensity = 0;
		light2.intensity = 0;
		light3.intensity = 0;
		light4.intensity = 0;
				
	}

    public void Update () 
    {     
        // A new coroutine starts every frame, so the logic below runs as a stream of steps, each
        // delayed by two seconds.
        StartCoroutine(CustomUpdate());
    }
   
    public virtual IEnumerator CustomUpdate() 
    {     
		if(startGame == true)
		{
			// Only the first step after startGame turns on level-one playback.
			if(gameStarted == false)
			{
				gameStarted = true;
				level1Update = true;
			}
			
			yield return new WaitForSeconds(2);
			if(canPlay == true)
			{
				if(Input.touches.Length > 0)
				{
					for(int i = 0; i < Input.touchCount; i ++){
					if(Input.GetTouch(i).phase == TouchPhase.Began) 
						{
							RaycastHit hit = new RaycastHit();
							Ray ray = new Ray();
							ray = Camera.main.ScreenPointToRay (Input.GetTouch(i).position);
				            // Each touch that begins is cast as a ray from the main camera; the
				            // hit object's name, #1 to #4, selects the light to show and the
				            // number to store.
				            if( Physics.Raycast( ray, out hit) )
							{
								if(hit.collider.gameObject.name == "#1")
								{
									light1.intensity = 2;
									indexArr ++;
        							pushLigthContol[indexArr] =  1;
								}
								if(hit.collider.gameObject.name == "#2")
								{
									light2.intensity = 2;
									indexArr ++;
        							pushLigthContol[indexArr] = 2;
								}
								if(hit.collider.gameObject.name == "#3")
								{
									light3.intensity = 2;
									indexArr ++;
        							pushLigthContol[indexArr] = 3;
								}
								if(hit.collider.gameObject.name == "#4")
								{
									light4.intensity = 2;
									indexArr ++;
        							pushLigthContol[indexArr] = 4;
								}
							}							
						}					
					}					
				}			
			}
			
			if(level1Update == true)
			{
				// Reaching playback clears the retry message.
				if(repeat == true)
					repeat = false;
				
				// Timers run one after another: each light stays on until its timer passes 1
				// second, so light 2 starts only once timer1 reaches 1. After all four, input
				// opens and level1 marks the answer to check.
				if(timer1 < 1)
				{
					light1.intensity = 2;
					timer1 += Time.deltaTime;
				}
				else if(timer2 < 1)
				{
					light1.intensity = 0;
					light2.intensity = 2;
					timer2 += Time.deltaTime;
				}
				else if(timer3 < 1)
				{
					light2.intensity = 0;
					light3.intensity = 2;					
					timer3 += Time.deltaTime;
				}
				else if(timer4 < 1)
				{
					light3.intensity = 0;
					light4.intensity = 2;					
					timer4 += Time.deltaTime;
				}
				else
				{
					light4.intensity = 0;
					canPlay = true;
					level1 = true;
					level1Update = false;
				}				
			}
			
			if(level2Update == true)
			{
				if(repeat == true)
					repeat = false;
					
				// Same scheme at 0.5 seconds per light in order 2,1,4,3; it depends on
				// ControlLevel having reset all timers after level one.
				if(timer2 < 0.5f)
				{
					light2.intensity = 2;
					timer2 += Time.deltaTime;
				}
				else if(timer1 < 0.5f)
				{
					light2.intensity = 0;
					light1.intensity = 2;
					timer1 += Time.deltaTime;
				}
				else if(timer4 < 0.5f)
				{
					light1.intensity = 0;
					light4.intensity = 2;					
					timer4 += Time.deltaTime;
				}
				else if(timer3 < 0.5f)
				{
					light4.intensity = 0;
					light3.intensity = 2;					
					timer3 += Time.deltaTime;
				}
				else
				{					
					light3.intensity = 0;
					canPlay = true;
					level2 = true;
					level2Update = false;
				}					
			}
			
			if(level3Update == true)
			{
				if(repeat == true)
					repeat = false;
					
				// 0.3 seconds per light in order 4,1,3,2, matching levels[2].
				if(timer4 < 0.3f)
				{
					light4.intensity = 2;
					timer4 += Time.deltaTime;
				}
				else if(timer1 < 0.3f)
				{
					light4.intensity = 0;
					light1.intensity = 2;
					timer1 += Time.deltaTime;
				}
				else if(timer3 < 0.3f)
				{
					light1.intensity = 0;
					light3.intensity = 2;					
					timer3 += Time.deltaTime;
				}
				else if(timer2 < 0.3f)
				{
					light3.intensity = 0;
					light2.intensity = 2;					
					timer2 += Time.deltaTime;
				}
				else
				{
					light2.intensity = 0;
					canPlay = true;
					level3 = true;
					level3Update = false;
				}					
			}			
			// The check starts only when all four slots are nonzero: with three touches, slot 3 is
			// still 0, so the loop breaks before reaching the last index.
			for(int i = 0; i < pushLigthContol.Length; i ++)
			{
				if(pushLigthContol[i] == 0)
				{
					break;
				}
				if(i == pushLigthContol.Length-1)
				{
					StartCoroutine(ControlLevel());
				}	
			}						
		}		
    }

    /// <summary>
    /// Compares the stored numbers with the active level's sequence slot by slot. Every path clears
    /// the slots before its first yield, which runs inside StartCoroutine, so the next CustomUpdate
    /// step no longer sees four full slots and starts no second check.
    /// </summary>
    public virtual IEnumerator ControlLevel() 
    {   
		if(level1 == true)
		{	
			for(int i = 0; i < pushLigthContol.Length; i ++)
			{				
				// Both sides are boxed ints, so object.Equals compares values: a stored 3 equals
				// the 3 in levels.
				if(object.Equals(pushLigthContol[i], levels[0][i]))
				{
					canPlay = false;
					light1.intensity = 0;
					light2.intensity = 0;
					light3.intensity = 0;
					light4.intensity = 0;
					timer1 = 0;
					timer2 = 0;
					timer3 = 0;
					timer4 = 0;
					// Only a match at the last slot is a win; earlier matches just reset the
					// lights and timers and continue.
					if(i == pushLigthContol.Length-1) //win
					{
						indexArr = -1;                  
						for(int j = 0; j < pushLigthContol.Length; j ++)
						{
			      			pushLigthContol[j] = 0;	
						}
						// Input stays closed during this wait, before the next level's playback
						// begins.
						yield return new WaitForSeconds(2);
						level1Update = false;
						level1 = false;
						level2Update = true;
					}											
				}
				else
				{
					canPlay = false;
					light1.intensity = 0;
					light2.intensity = 0;
					light3.intensity = 0;
					light4.intensity = 0;
					timer1 = 0;
					timer2 = 0;
					timer3 = 0;
					timer4 = 0;				
					indexArr = -1;                  
					for(int j = 0; j < pushLigthContol.Length; j ++)
					{
		      			pushLigthContol[j] = 0;	
					}
					// A mismatch shows the retry message and, after two seconds, restarts
					// level-one playback; break skips the remaining slots.
					repeat = true;
					yield return new WaitForSeconds(2);
					level1Update = true;
					level1 = false;
					break;
				}
			}				
		}		
		if(level2 == true)
		{	
			for(int i = 0; i < pushLigthContol.Length; i ++)
			{				
				if(object.Equals(pushLigthContol[i], levels[1][i]))
				{
					canPlay = false;
					light1.intensity = 0;
					light2.intensity = 0;
					light3.intensity = 0;
					light4.intensity = 0;
					timer1 = 0;
					timer2 = 0;
					timer3 = 0;
					timer4 = 0;
					if(i == pushLigthContol.Length-1) //win
					{
						indexArr = -1;                  
						for(int j = 0; j < pushLigthContol.Length; j ++)
						{
			      			pushLigthContol[j] = 0;	
						}
						yield return new WaitForSeconds(2);
						level2Update = false;
						level2 = false;
						level3Update = true;
					}											
				}
				else
				{
					canPlay = false;
					light1.intensity = 0;
					light2.intensity = 0;
					light3.intensity = 0;
					light4.intensity = 0;
					timer1 = 0;
					timer2 = 0;
					timer3 = 0;
					timer4 = 0;				
					indexArr = -1;                  
					for(int j = 0; j < pushLigthContol.Length; j ++)
					{
		      			pushLigthContol[j] = 0;	
					}
					repeat = true;
					yield return new WaitForSeconds(2);
					level2 = false;
					// Failing level two also restarts from level one, as does failing level three
					// below.
					level1Update = true;
					break;
				}
			}				
		}
		if(level3 == true)
		{	
			for(int i = 0; i < pushLigthContol.Length; i ++)
			{				
				if(object.Equals(pushLigthContol[i], levels[2][i]))
				{
					canPlay = false;
					light1.intensity = 0;
					light2.intensity = 0;
					light3.intensity = 0;
					light4.intensity = 0;
					timer1 = 0;
					timer2 = 0;
					timer3 = 0;
					timer4 = 0;
					if(i == pushLigthContol.Length-1) //win
					{
						indexArr = -1;                  
						for(int j = 0; j < pushLigthContol.Length; j ++)
						{
			      			pushLigthContol[j] = 0;	
						}
												
						yield return new WaitForSeconds(1);
						level3 = false;
						level3Update = false;
						// Clearing level3Update and setting finish ends the game; OnGUI then shows
						// the win box.
						finish = true;
					}											
				}
				else
				{
					canPlay = false;
					light1.intensity = 0;
					light2.intensity = 0;
					light3.intensity = 0;
					light4.intensity = 0;
					timer1 = 0;
					timer2 = 0;
					timer3 = 0;
					timer4 = 0;				
					indexArr = -1;                  
					for(int j = 0; j < pushLigthContol.Length; j ++)
					{
		      			pushLigthContol[j] = 0;	
					}
					repeat = true;
					yield return new WaitForSeconds(2);
					level3 = false;
					level1Update = true;
					break;
				}
			}										
		}	
    }
	
	public virtual void OnGUI()
	{
		if(finish == true)
		{
			// Scales half the screen size by the resolution ratio; at 960x640 both scales are 1,
			// so the 300x300 box starts at (480, 320).
			GUI.Box(new Rect(scaledWidth * (Screen.width/2), scaledHeight*(Screen.height/2), 300, 300), "You Win");	
		}
		if(repeat == true)
		{
			GUI.Box(new Rect(scaledWidth * (Screen.width/2), scaledHeight*(Screen.height/2), 300, 300), "No! Repeat!");
		}
	}
	
	public virtual void Awake()
	{
		// Picks a reference resolution from the aspect ratio: 1024x768 gives 1.333, so 960x720 is
		// used and both scales become about 1.067. Ratios outside 1.2 to 1.8, or exactly on a band
		// edge, keep 960x640.
		float nativeWidth = 960;
		float nativeHeight = 640;
		float ratioWidth = Screen.width;
		float ratioHeight = Screen.height;
		int ratioName = 1;
		if( ratioWidth / ratioHeight > 1.2f &&  ratioWidth / ratioHeight < 1.4f )
		{
			nativeWidth = 960;
			nativeHeight = 720;	
			ratioName = 0;
		}
		else if( ratioWidth / ratioHeight > 1.4f &&  ratioWidth / ratioHeight < 1.6f )
		{
			nativeWidth = 960;
			nativeHeight = 640;
			ratioName = 1;		
		}
		else if( ratioWidth / ratioHeight > 1.6f &&  ratioWidth / ratioHeight < 1.8f )
		{
			nativeWidth = 960;
			nativeHeight = 540;
			ratioName = 2;;		
		}		
		scaledWidth = Screen.width / nativeWidth;
		scaledHeight = Screen.height / nativeHeight;
	}
	
	public virtual void Main()
	{}	
}
