/*
 * Fades the attached Light from intensity 7 to zero, then destroys its GameObject.
 */
using UnityEngine;

public class lightScript : MonoBehaviour {

	bool Impact = false;//Объявляем и присваиваем тип boolean(true/false) переменной Impact.
	public float Sqr;

	void Start () {
		Impact = true;//Присваивание значения true для переменной Impact.
		this.gameObject.GetComponent<Light> ().intensity = 7;//Установка стартовой яркости.
		// Signed square of the start intensity: 7 gives 49, and a negative start would give a
		// negative value.
		Sqr = this.gameObject.GetComponent<Light> ().intensity * this.gameObject.GetComponent<Light> ().intensity * (this.gameObject.GetComponent<Light> ().intensity < 0.0 ? -1 : 1);
	}

	void Update () {
		if (Impact == true)//Если у переменной Impact установлено true.
		{
			// The step per frame is 49 × 0.0001 / deltaTime; at 60 fps that is about 0.29, so the
			// light is gone in roughly 24 frames.
			this.gameObject.GetComponent<Light> ().intensity -= (1 / Time.deltaTime) * Sqr * 0.0001f;//Уменьшение яркости света.
			if (this.gameObject.GetComponent<Light>().intensity <= 0)//Если свет дошёл до нуля,
				Destroy (this.gameObject);//будет вызвана функция разрушения, своей же игровой единицы(объекта).
		}
	}
}
