using UnityEngine;

public static partial class Levels {

	static void GameScene(){
		MainCamera();
	}
}
