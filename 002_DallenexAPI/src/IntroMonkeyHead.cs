/*
 * Cycles a monkey face through expressions: a fixed opening look, then a randomly picked eye and
 * mouth pair, with the method rescheduling itself by name through Invoke.
 */
using UnityEngine;

public class IntroMonkeyHead : MonoBehaviour {

	public MonkeyFace face;

	// Use this for initialization
	void Start () {
		face.ChangeExpression(EyeType.ANGRY_THIN, MouthType.GRITTED);
		Invoke("ChangeExpression", 2);
	}

	void ChangeExpression() {
		// Integer Range excludes its upper bound, so this yields 0 to 4, one per case.
		int expressionIndex = UnityEngine.Random.Range(0, 5);
		float min = 1.0f;
		float max = 3.0f;

		switch(expressionIndex) {
			case 0:  
				face.ChangeExpression(EyeType.ANGRY_THIN, MouthType.GRIN);
				break;
			case 1:  
				face.ChangeExpression(EyeType.LOOK_DOWN, MouthType.OH);
				break;
			case 2:  
				face.ChangeExpression(EyeType.LOOK_LEFT, MouthType.FEAR);
				break;
			case 3:  
				face.ChangeExpression(EyeType.LOOK_RIGHT, MouthType.WRY);
				break;
			case 4:  
				// The scrunch face holds one to two seconds instead of up to three.
				max = 2.0f;
				face.ChangeExpression(EyeType.SCRUNCH, MouthType.WIDE);
				break;
		}

		Invoke("ChangeExpression", UnityEngine.Random.Range(min, max));
	}
}
