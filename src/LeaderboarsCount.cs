/*
 * Logs the ease name and a table of lenght integer scores running from `from` toward `to` along
 * the chosen easing curve. It does this on Start and again each time Space is pressed.
 */
using System.Text;
using UnityEngine;

public class LeaderboarsCount : MonoBehaviour {

	public Tweener.EaseType ease;
	public float from = 1;
	public float to = 10000;
	public float lenght = 48;
	
	void Start () {
		PrintTable();
	}
	
	void Update(){
		if(Input.GetKeyDown(KeyCode.Space)){
			PrintTable();
		}
	}

	void PrintTable(){

		int[] positions = new int[(int)lenght];
		for (int i = 0; i < positions.Length; i++) {
			positions[i] = i+1;
		}

		float time = 0;
		int[] allScores = new int[(int)lenght];
		// time runs 1/lenght, 2/lenght, and so on up to about 1, so time 0 is never sampled.
		// Mathf.Lerp clamps the eased value to the 0 to 1 range, and the cast then truncates to
		// int.
		for (int i = 0; i < lenght; i++) {
			float increment = 1f/lenght;	
			time += increment;
			float value = Tweener.Interpolation(time, ease);
			allScores [i] = (int)Mathf.Lerp(from, to, value );
		}

		print(ease.ToString());
		Print(allScores);
	}

	void Print(int[] numbers){
		StringBuilder stringBuilder = new StringBuilder();
		// Prints four values per row: a newline follows every fourth value, and a separator
		// follows the rest. For example, six values print as "a | b | c | d", then "e | f | ".
		for (int i = 1; i < numbers.Length + 1; i++) {
			stringBuilder.Append(numbers[i-1]);
			if(i%4 == 0){
				stringBuilder.Append("\n");
			}else{
				stringBuilder.Append(" | ");
			}
		}
		print(stringBuilder.ToString());
	}
}
