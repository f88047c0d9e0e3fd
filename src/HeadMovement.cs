/*
 * Slowly wobbles the object's local rotation. Start builds 30 directions: 15 random ones, then
 * their negations. Each frame Update calls MainMovement for subclasses, then adds sp times the
 * current direction to the Euler angles. reRandom runs every 3 to 5 seconds and walks the index up
 * to the end, then back down to 0.
 */
using UnityEngine;
using System.Collections;

public class HeadMovement 
    : MonoBehaviour {

	ArrayList lstMovimentos;
	int indice;

	public Vector3 firstPosition;
	public Vector3 firstRotation;

	// Use this for initialization
	void Start () {

		firstPosition = this.gameObject.transform.localPosition;
		firstRotation = this.gameObject.transform.localEulerAngles;

		this.lstMovimentos = new ArrayList();

		for( int i = 0; i < 15; i++ )
		{
			Vector3 v = Vector3.zero;
			// Int Random.Range excludes the upper bound, so each component lies between -0.30 and
			// 0.29.
			v.x = Random.Range(-30,30) / 100f;
		    v.y = Random.Range(-30,30) / 100f;
		    v.z = Random.Range(-30,30) / 100f;

			lstMovimentos.Add(v);
		}

		for( int i = 0; i < 15; i++ )
		{
			Vector3 v = (Vector3)lstMovimentos[i];
		
			v.x = v.x * -1;
		    v.y = v.y * -1;
		    v.z = v.z * -1;

			lstMovimentos.Add(v);
		}

		this.indice = 0;
		// Int overload: the first step comes after 3, 4 or 5 seconds.
		Invoke("reRandom",Random.Range(3,6));
	}

	float sp = 0.01f;
	private bool subindoIndice = true;


	void Update()
	{
		this.MainMovement();

		Vector3 dir = (Vector3)lstMovimentos[indice];
		this.gameObject.transform.localEulerAngles = new Vector3( this.gameObject.transform.localEulerAngles.x + sp * dir.x, this.gameObject.transform.localEulerAngles.y + sp * dir.y, this.gameObject.transform.localEulerAngles.z + sp * dir.z );
	}

	void reRandom()
	{
		if (this.subindoIndice) {
			// At the ends the index repeats once before turning. With 30 entries, index 29 going
			// up stays 29, then goes to 28; at 0 going down it stays 0, then goes to 1.
			subindoIndice = ((indice + 1) >= lstMovimentos.Count)?false:subindoIndice;
			indice = ((indice + 1) >= lstMovimentos.Count)?indice:(indice + 1);
		} else {
			subindoIndice = ((indice - 1)<0)?true:subindoIndice;
			indice = ((indice - 1)<0)?0:(indice - 1);
		}

		float nD = Random.Range(3,6);
		Invoke("reRandom",nD);
	}
	
	protected virtual void MainMovement(){}
	protected virtual void InitMovement(){}
}
