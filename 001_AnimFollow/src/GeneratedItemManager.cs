/*
 * A spinning pickup whose effect depends on itemType. A Player or FPS_Player collider touching it
 * either adds a random amount to the level's picked money or diamonds, using ranges held by
 * LevelLogicManager, or, for every other type, reports one partial objective. Each branch then
 * plays the pickup sound and destroys the object. PickWithTouch handles money only, using this
 * item's own range. Unpicked items destroy themselves after destroyWaitTime seconds.
 */
using UnityEngine;

public class GeneratedItemManager : MonoBehaviour {
	/// <summary>
	/// tank, eye, key, code, map and electric all lead to the same partial-objective call; only
	/// money and diamonds add amounts.
	/// </summary>
	public enum GeneratedItemType {money, eye, key, electric, tank, map, code, diamonds};
	public GeneratedItemType itemType;

	public float rotationSpeed = 3.0f;
	public float destroyWaitTime = 8;
	private float timer;
	public AudioClip pickItemSound;
	private LevelLogicManager levelLogicManager;
	
	/// <summary>
	/// Bounds for PickWithTouch. Because they are ints, they use the integer Random.Range, whose
	/// upper bound is exclusive: 5 and 10 give 5 to 9, and equal bounds give that value.
	/// </summary>
	public int minitemValue;
	public int maxitemValue;

	private void Start (){
		levelLogicManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelLogicManager>();

		Physics.IgnoreLayerCollision(0, 26);
		Physics.IgnoreLayerCollision(9, 26);
		Physics.IgnoreLayerCollision(10, 26);	
		Physics.IgnoreLayerCollision(11, 26);
		Physics.IgnoreLayerCollision(12, 26);
		Physics.IgnoreLayerCollision(13, 26);
		Physics.IgnoreLayerCollision(14, 26);
		Physics.IgnoreLayerCollision(26, 26);
		Physics.IgnoreLayerCollision(16, 26);
		Physics.IgnoreLayerCollision(20, 26);	
		Physics.IgnoreLayerCollision(21, 26);
		Physics.IgnoreLayerCollision(23, 26);
		Physics.IgnoreLayerCollision(24, 26);
		Physics.IgnoreLayerCollision(25, 26);
	}

	private void OnTriggerEnter (Collider other){
		Collider otherCollider = other.GetComponent<Collider>();
		
		if (otherCollider.tag == "Player" || otherCollider.tag == "FPS_Player"){
			if (itemType == GeneratedItemType.tank){ 
				levelLogicManager.PartialObjectiveReached();
				AudioSource.PlayClipAtPoint(pickItemSound, transform.position);
				Destroy (this.gameObject);
			}else if (itemType == GeneratedItemType.money){
				levelLogicManager.pickedMoney += Random.Range(levelLogicManager.minMoneyToFind, levelLogicManager.maxMoneyToFind);
				AudioSource.PlayClipAtPoint(pickItemSound, transform.position);
				Destroy (this.gameObject);
			}else if (itemType == GeneratedItemType.diamonds){
				levelLogicManager.pickedDiamonds += Random.Range(levelLogicManager.minDiamondsToFind, levelLogicManager.maxDiamondsToFind);
				AudioSource.PlayClipAtPoint(pickItemSound, transform.position);
				Destroy (this.gameObject);
			}else if (itemType == GeneratedItemType.eye){ 
				levelLogicManager.PartialObjectiveReached();
				AudioSource.PlayClipAtPoint(pickItemSound, transform.position);
				Destroy (this.gameObject);
			}else if (itemType == GeneratedItemType.key){ 
				levelLogicManager.PartialObjectiveReached();
				AudioSource.PlayClipAtPoint(pickItemSound, transform.position);
				Destroy (this.gameObject);
			}else if (itemType == GeneratedItemType.code){ 
				levelLogicManager.PartialObjectiveReached();
				AudioSource.PlayClipAtPoint(pickItemSound, transform.position);
				Destroy (this.gameObject);
			}else if (itemType == GeneratedItemType.map){ 
				levelLogicManager.PartialObjectiveReached();
				AudioSource.PlayClipAtPoint(pickItemSound, transform.position);
				Destroy (this.gameObject);
			}else if (itemType == GeneratedItemType.electric){ 
				levelLogicManager.PartialObjectiveReached();
				AudioSource.PlayClipAtPoint(pickItemSound, transform.position);
				Destroy (this.gameObject);
			}
		}
	}

	/// <summary>
	/// Only money responds to touch; any other itemType stays in place until its timer removes it.
	/// </summary>
	public void PickWithTouch(){
		if (itemType == GeneratedItemType.money){
			levelLogicManager.pickedMoney += Random.Range(minitemValue, maxitemValue);
			AudioSource.PlayClipAtPoint(pickItemSound, transform.position);
			Destroy (this.gameObject);
		}
	}

	private void LateUpdate () {
		// rotationSpeed is in degrees per second around Y. The default 3 takes two minutes per
		// turn, so with destroyWaitTime 8 an item turns about 24 degrees before it disappears.
		transform.Rotate(0, Time.deltaTime * rotationSpeed, 0);
		timer += Time.deltaTime;
		if (timer > destroyWaitTime){
			Destroy (this.gameObject);
		}
	}
}
