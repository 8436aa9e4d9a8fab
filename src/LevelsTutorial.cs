using UnityEngine;

public static partial class Levels {

	static void TutorialNew(){
		MainCamera();
	}
}
