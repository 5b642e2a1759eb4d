/*
 * Fades the attached Light from intensity 5 to zero, more slowly than lightScript, then destroys
 * its GameObject.
 */
using UnityEngine;

public class lightScriptLong : MonoBehaviour {

    bool Impact = false;//Объявляем и присваиваем тип boolean(true/false) переменной Impact.
	public float Sqr;

	void Start () {
		Impact = true;//Присваивание значения true для переменной Impact.
		this.gameObject.GetComponent<Light> ().intensity = 5;//Установка стартовой яркости.
		Sqr = this.gameObject.GetComponent<Light> ().intensity * this.gameObject.GetComponent<Light> ().intensity * (this.gameObject.GetComponent<Light> ().intensity < 0.0 ? -1 : 1);
	}
	
	void Update () {
		if (Impact == true)//Если у переменной Impact установлено true.
		{
			// Sqr is 25, so each frame removes 25 × 0.00005 / deltaTime; at 60 fps that is about
			// 0.075, which empties the light in roughly 67 frames.
			this.gameObject.GetComponent<Light> ().intensity -= (1 / Time.deltaTime) * Sqr * 0.00005f;
			if (this.gameObject.GetComponent<Light>().intensity <= 0)//Если свет дошёл до нуля,
				Destroy (this.gameObject);//будет вызвана функция разрушения, своей же игровой единицы(объекта).
		}
	}
}
