/*
 * Plays the visual effects for one card, which CG_Card triggers. Each Show method activates a
 * child object and sets a trigger on an Animator, either on that object or through a helper
 * component.
 */
using UnityEngine;

public class CG_CardFeedbacks : MonoBehaviour {

	/// <summary>
	/// Helper components that need a setup call before Show; the ShowComboBreaker and
	/// ShowModificator methods below run the calls in that order.
	/// </summary>
	public CG_ComboBreakerFeedback comboBreakerFeedback;
	public CG_ModificatorFeedback modificatorFeedback;

	public GameObject powerfullFeedback;
	public GameObject simpleFeedback;
	public GameObject confusionFeedback;
	public GameObject crazyFeedback;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The direction goes in before Show, so the walls are set before the animation starts.
	/// </summary>
	public void ShowComboBreaker(CardGameTypes.Direction a_direction) {
		comboBreakerFeedback.gameObject.SetActive(true);
		comboBreakerFeedback.SetDirection(a_direction);
		comboBreakerFeedback.Show();
	}

	/// <summary>
	/// a_value must be one of the amounts CG_ModificatorFeedback.SetNumber supports; its sign picks
	/// the animation.
	/// </summary>
	public void ShowModificator(int a_value) {
		modificatorFeedback.gameObject.SetActive(true);
		modificatorFeedback.SetNumber(a_value);
		modificatorFeedback.Show();
	}

	/// <summary>
	/// The four GameObject feedbacks below all follow the same pattern: activate the object, then
	/// fire its "Show" trigger.
	/// </summary>
	public void ShowPowerfull() {
		powerfullFeedback.SetActive(true);
		powerfullFeedback.GetComponent<Animator>().SetTrigger("Show");
	}

	public void ShowSimpleFeedback() {
		simpleFeedback.SetActive(true);
		simpleFeedback.GetComponent<Animator>().SetTrigger("Show");
	}

	public void ShowConfusionFeedback() {
		confusionFeedback.SetActive(true);
		confusionFeedback.GetComponent<Animator>().SetTrigger("Show");
	}

	public void ShowCrazyFeedback() {
		crazyFeedback.SetActive(true);
		crazyFeedback.GetComponent<Animator>().SetTrigger("Show");
	}
}
