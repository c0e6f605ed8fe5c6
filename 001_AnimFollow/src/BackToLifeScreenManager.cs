/*
 * Runs the revive screen shown after the player dies, with a countdown, an ad-based revive button
 * and a diamond-paid revive button. Awake builds every layout rectangle once from percentage
 * fields and the aspect-ratio manager's size, and picks Italian or English text.
 * ShowBackToLifeScreen(true) resets the timer and turns the screen on two seconds later. Update
 * then counts down and, at expiry, hides the screen and calls DonePlayerHealth.NotReanimated.
 * OnGUI draws the screen only while showScreen is set and health is at or below zero, and the two
 * revive paths end in BackToLifeButtonPressed_Diamonds or BackToLifeAdWatched. quantityToPay is
 * both the diamond price and the number of ads still to watch, and
 * AddQuantityToPayForCameBackToLife raises it as objectives are completed.
 */
using UnityEngine;
using System.Collections;

public class BackToLifeScreenManager : MonoBehaviour {

	/// <summary>
	/// Value quantityToPay returns to after every revive; it rises together with quantityToPay in
	/// AddQuantityToPayForCameBackToLife, so the price stays raised across revives.
	/// </summary>
	public int maxQuantityToPay = 1;
	/// <summary>
	/// Serves as the diamond price and as the count of ads still to watch. Each BackToLifeAdWatched
	/// call lowers it by one, so a value of 3 means three ads per revive.
	/// </summary>
	public int quantityToPay = 1;
	public Texture backgroundTexture;
	public GUISkin guiSkin;
	/// <summary>
	/// Number of ad-paid revives allowed, checked against backToLifeADTimesCounter. Diamond revives
	/// do not count toward it.
	/// </summary>
	public int backToLifeTimesLimit = 1;
	private int watchedAdCounter;
	private int backToLifeADTimesCounter;
	/// <summary>
	/// Objectives completed since the price last rose; it returns to 0 each time it reaches
	/// objectiveCountLimit.
	/// </summary>
	private int objectiveCount;
	private int objectiveCountLimit = 5;

	private Rect screenBackgroundRectangle;
	/// <summary>
	/// All X/Y/Width/Height fields are percentages of the scaled size. For example, X = 25 with
	/// scaledWidth 960 gives 25/100*960 = 240.
	/// </summary>
	public float screenBackgroundRectangleX;
	public float screenBackgroundRectangleY;
	public float screenBackgroundRectangleWidth = 20f;
	public float screenBackgroundRectangleHeight = 16f;
	
	private Rect screenTitleRectangle;
	public float screenTitleRectangleX;
	public float screenTitleRectangleY;
	public float screenTitleRectangleWidth = 20f;
	public float screenTitleRectangleHeight = 16f;

	private Rect visualTimerButtonRectangle;
	public float visualTimerButtonRectangleX;
	public float visualTimerButtonRectangleY;
	public float visualTimerButtonRectangleWidth = 20f;
	public float visualTimerButtonRectangleHeight = 16f;

	
	private Rect watchAdTitleRectangle;
	public float watchAdTitleRectangleX;
	public float watchAdTitleRectangleY = 50f;
	public float watchAdTitleRectangleWidth = 20f;
	public float watchAdTitleRectangleHeight = 16f;
	
	private Rect watchAdButtonRectangle;
	public float watchAdButtonRectangleX;
	public float watchAdButtonRectangleY = 50f;
	public float watchAdButtonRectangleWidth = 20f;
	public float watchAdButtonRectangleHeight = 16f;

	
	private Rect diamondsTitleRectangle;
	public float diamondsTitleRectangleX = 50f;
	public float diamondsTitleRectangleY = 50f;
	public float diamondsTitleRectangleWidth = 20f;
	public float diamondsTitleRectangleHeight = 16f;
	
	private Rect diamondsButtonRectangle;
	public float diamondsButtonRectangleX = 50f;
	public float diamondsButtonRectangleY = 50f;
	public float diamondsButtonRectangleWidth = 20f;
	public float diamondsButtonRectangleHeight = 16f;

	/// <summary>
	/// Filled once in Awake from GetCorrectAspectRatio, so changing the percentage fields later
	/// does not move the rectangles.
	/// </summary>
	private float scaledWidth;
	private float scaledHeight;
	/// <summary>
	/// Reference resolution that OnGUI divides the real screen size by to build the GUI scale
	/// matrix.
	/// </summary>
	private float originalWidth = 960f;
	private float originalHeight = 640f;
	/// <summary>
	/// Divisor that turns the percentage fields into fractions.
	/// </summary>
	private float percent = 100f;
	
	private Vector3 scale;
	
	private bool showScreen;
	/// <summary>
	/// Seconds left before the revive offer expires; it only decreases while showScreen is true.
	/// </summary>
	private float countDownTimer;
	private float countDownTimerWaitTime = 10f;
	
	private string titleText;
	public string titleText_ITA;
	public string titleText_ENG;

	private string adButtonTextTitle;			// Bottone che permette di visualizzare i filmati pubblicitari
	public string adButtonTextTitle_ITA;
	public string adButtonTextTitle_ENG;

	private string adButtonNoAvailableTextTitle;
	public string adButtonNoAvailableTextTitle_ITA;
	public string adButtonNoAvailableTextTitle_ENG;

	private string diamondsButtonTextTitle;		// Bottone che permette di pagare i gemme per il revive
	public string diamondsButtonTextTitle_ITA;
	public string diamondsButtonTextTitle_ENG;

	private string diamondsButtonNoAvailableTextTitle;
	public string diamondsButtonNoAvailableTextTitle_ITA;
	public string diamondsButtonNoAvailableTextTitle_ENG;

	private DonePlayerHealth donePlayerHealth;
	private UAdvertisingManager uAdvertisingManager;
	private PlayerInformation playerInformation;
	private LevelLogicManager levelLogicManager;
	private GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;


	/// <summary>
	/// Resolves the player, player information and helper components by tag, so objects tagged
	/// Player, PlayerInformation and UsefullScripts must exist when this runs.
	/// FindGameObjectWithTag returns null otherwise, and the GetComponent call then throws.
	/// </summary>
	void Awake() {
		
		donePlayerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<DonePlayerHealth>();
		playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
		uAdvertisingManager = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<UAdvertisingManager>();
		levelLogicManager = GetComponent<LevelLogicManager>();
		globalAspectRatioGuiManager_C = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GlobalAspectRatioGuiManager_C>();
		

		// The returned vector is used as the virtual screen width (x) and height (y) that every
		// percentage rectangle below is scaled against.
		Vector2 tempGlobalAspectRatioGuiManager_C = globalAspectRatioGuiManager_C.GetCorrectAspectRatio();
		scaledWidth = tempGlobalAspectRatioGuiManager_C.x;
		scaledHeight = tempGlobalAspectRatioGuiManager_C.y;

		// Background rectangle
		screenBackgroundRectangle = new Rect (screenBackgroundRectangleX/percent * scaledWidth,
		                                      screenBackgroundRectangleY/percent * scaledHeight,
		                                      screenBackgroundRectangleWidth/percent * scaledWidth,
		                                      screenBackgroundRectangleHeight/percent * scaledHeight);

		// Title rectangle
		screenTitleRectangle = new Rect (screenTitleRectangleX/percent * scaledWidth,
		                                      screenTitleRectangleY/percent * scaledHeight,
		                                      screenTitleRectangleWidth/percent * scaledWidth,
		                                      screenTitleRectangleHeight/percent * scaledHeight);

		// ImageTimer rectangle
		visualTimerButtonRectangle = new Rect (visualTimerButtonRectangleX/percent * scaledWidth,
		                                 visualTimerButtonRectangleY/percent * scaledHeight,
		                                 visualTimerButtonRectangleWidth/percent * scaledWidth,
		                                 visualTimerButtonRectangleHeight/percent * scaledHeight);

		// Ads button rectangle
		watchAdButtonRectangle = new Rect (watchAdButtonRectangleX/percent * scaledWidth,
		                                  watchAdButtonRectangleY/percent * scaledHeight,
		                                  watchAdButtonRectangleWidth/percent * scaledWidth,
		                                  watchAdButtonRectangleHeight/percent * scaledHeight);

		// Diamond Button rectangle
		diamondsButtonRectangle = new Rect (diamondsButtonRectangleX/percent * scaledWidth,
		                                    diamondsButtonRectangleY/percent * scaledHeight,
		                                    diamondsButtonRectangleWidth/percent * scaledWidth,
		                                    diamondsButtonRectangleHeight/percent * scaledHeight);



		// watchAdTitleRectangle
		watchAdTitleRectangle = new Rect (watchAdTitleRectangleX/percent * scaledWidth,
		                                  watchAdTitleRectangleY/percent * scaledHeight,
		                                  watchAdTitleRectangleWidth/percent * scaledWidth,
		                                  watchAdTitleRectangleHeight/percent * scaledHeight);

		// diamondsTitleRectangle rectangle
		diamondsTitleRectangle = new Rect (diamondsTitleRectangleX/percent * scaledWidth,
		                                   diamondsTitleRectangleY/percent * scaledHeight,
		                                   diamondsTitleRectangleWidth/percent * scaledWidth,
		                                   diamondsTitleRectangleHeight/percent * scaledHeight);


		// Any system language other than Italian falls back to the English strings.
		if (Application.systemLanguage.ToString() == "Italian"){
			titleText = titleText_ITA;
			adButtonTextTitle = adButtonTextTitle_ITA;
			diamondsButtonTextTitle = diamondsButtonTextTitle_ITA;
			adButtonNoAvailableTextTitle = adButtonNoAvailableTextTitle_ITA;
			diamondsButtonNoAvailableTextTitle = diamondsButtonNoAvailableTextTitle_ITA;
		}
		else{
			titleText = titleText_ENG;
			adButtonTextTitle = adButtonTextTitle_ENG;
			diamondsButtonTextTitle = diamondsButtonTextTitle_ENG;
			adButtonNoAvailableTextTitle = adButtonNoAvailableTextTitle_ENG;
			diamondsButtonNoAvailableTextTitle = diamondsButtonNoAvailableTextTitle_ENG;
		}
		// Primes the timer so the first countdown starts from the full wait time.
		countDownTimer = countDownTimerWaitTime;
	}




	/// <summary>
	/// Counts down only while the screen is visible. ShowBackToLifeScreen(false) clears showScreen,
	/// so the expiry branch fires once per showing.
	/// </summary>
	void Update() {

		if (showScreen){
			
			countDownTimer -= Time.deltaTime;
			
			if (countDownTimer < 0){
				ShowBackToLifeScreen(false);
				donePlayerHealth.NotReanimated();
			}
		}
	}




	/// <summary>
	/// Draws in a 960x640 reference space scaled to the real screen each frame, so the rectangles
	/// computed in Awake are expressed in that reference space.
	/// </summary>
	void OnGUI () {

		GUI.skin = guiSkin;
		
		// For example, a 1920x1280 screen gives a scale of (2, 2), doubling every rectangle.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		Matrix4x4 svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		


		// The health check keeps the screen hidden if the player was revived while showScreen was
		// still set.
		if(showScreen && donePlayerHealth.health <= 0) {

			// Draw background rectangle
			GUI.DrawTexture(screenBackgroundRectangle, backgroundTexture);
	

			// Draw Title
			if (GUI.Button(screenTitleRectangle, titleText, "Title")){ }

			// VisualTimer button
			if (GUI.Button(visualTimerButtonRectangle, countDownTimer.ToString("f2"), "Timer")){ }



			// Captions above the two revive buttons; clicking them does nothing.
			if (GUI.Button(watchAdTitleRectangle, adButtonTextTitle, "Title")){ }
			if (GUI.Button(diamondsTitleRectangle, diamondsButtonTextTitle, "Title")){ }

			// The AD button
			if (uAdvertisingManager.CheckAdvertisingAvailability() 
			    && backToLifeADTimesCounter < backToLifeTimesLimit){

				// Shown only when an ad is available and fewer than backToLifeTimesLimit ad
				// revives have been used. Pressing it only asks the ad manager to play an ad; the
				// revive itself happens in BackToLifeAdWatched.
				if (GUI.Button(watchAdButtonRectangle, "x" + quantityToPay, "WatchAdButton_Enabled")) {	// BOTTONE VERO

					uAdvertisingManager.BackToLifeButtonPressed_WatchAd();
				}
			}
			else{	// BOTTONE FINTO
				// Inert button in the disabled style, shown when no ad can be watched or the ad
				// revive limit is reached.
				if (GUI.Button(watchAdButtonRectangle, adButtonNoAvailableTextTitle, "WatchAdButton_Disabled")) { }
			}

			// The Diamonds button
			// player has enough money
			if (playerInformation.totalDiamonds >= quantityToPay){
				
				// Enabled only when the balance covers the price, so paying cannot take it below
				// zero. For example, 3 diamonds at price 3 leaves 0.
				if (GUI.Button(diamondsButtonRectangle, "x" + quantityToPay, "DiamondsButton_Enabled")) {
					BackToLifeButtonPressed_Diamonds();
				}
			}
			// player has not enough money
			else{
				// Inert button shown when the balance is short.
				if (GUI.Button(diamondsButtonRectangle, diamondsButtonNoAvailableTextTitle, "DiamondsButton_Disabled")) { }
			}
		}
	}


	/// <summary>
	/// Ignored in sniper and open-world levels. It does not check the balance itself; the OnGUI
	/// button only calls it when totalDiamonds &gt;= quantityToPay. The order is pay, revive, hide,
	/// then restore the price.
	/// </summary>
	public void BackToLifeButtonPressed_Diamonds(){

		if (!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel){
			playerInformation.totalDiamonds = playerInformation.totalDiamonds
				- quantityToPay;

			donePlayerHealth.Reanimate();
			ShowBackToLifeScreen(false);
			// Also discards partial ad progress. For example, with max 3 and two ads watched,
			// quantityToPay is 1, so diamonds cost 1 and the price then returns to 3.
			quantityToPay = maxQuantityToPay;
		}
	}


	/// <summary>
	/// Each call counts one watched ad, and the revive happens only when the count reaches zero.
	/// For example, with max 2: the first call gives 1 and nothing happens; the second gives 0,
	/// revives, raises the ad revive counter to 1 and restores 2. With a limit of 1 the ad button
	/// is then disabled.
	/// </summary>
	public void BackToLifeAdWatched(){

		if (!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel){
			quantityToPay--;

			if (quantityToPay <= 0){
				backToLifeADTimesCounter++;

				donePlayerHealth.Reanimate();
				ShowBackToLifeScreen(false);
				quantityToPay = maxQuantityToPay;
			}
		}
	}




	/// <summary>
	/// In sniper and open-world levels any call, even with false, schedules NotReanimableDead
	/// instead of showing anything. Elsewhere, true shows the screen after a delay and false hides
	/// it at once.
	/// </summary>
	public void ShowBackToLifeScreen(bool _show) {

		if (levelLogicManager.isSniperLevel){
			StartCoroutine(NotReanimableDead());
		}
		else if (levelLogicManager.openWorldLevel){
			StartCoroutine(NotReanimableDead());
		}
		else{
			if (_show){
				// Reset before the delay. Update only counts while showScreen is true, so the
				// player gets the full wait time once the screen appears.
				countDownTimer = countDownTimerWaitTime;
				StartCoroutine(ShowDelayedBackToLifeScreen(_show));
			}
			else{
				showScreen = _show;
			}
		}
	}
	/// <summary>
	/// Holds the screen back for two seconds after death before it appears.
	/// </summary>
	private IEnumerator ShowDelayedBackToLifeScreen(bool _show){

		yield return new WaitForSeconds(2f);
		showScreen = _show;
	}
	/// <summary>
	/// After one second, hands the player over to the non-revive path in DonePlayerHealth.
	/// </summary>
	private IEnumerator NotReanimableDead(){

		yield return new WaitForSeconds(1f);
		donePlayerHealth.NotReanimated();
	}




	// keep track of the number of objectives completed
	// every objectiveCountLimit objectives the price
	// to come back to life grows by one
	public void AddQuantityToPayForCameBackToLife(){

		// For example, with a limit of 5 the fifth call resets the count to 0 and raises the price
		// from 1 to 2.
		objectiveCount++;

		// player completed objectiveCountLimit objectives since last time
		if (objectiveCount >= objectiveCountLimit){
			objectiveCount = 0;
			// Raising both values keeps ad progress consistent: one ad left out of 2 becomes 2
			// left out of 3.
			quantityToPay ++;
			maxQuantityToPay ++;
		}
	}
}
