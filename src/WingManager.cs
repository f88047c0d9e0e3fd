using UnityEngine;

public class WingManager : MonoBehaviour 
{
	int flap;
	[HideInInspector]
	public int flapToBe;

	int ctd;
	int qtde;

	const int FLAP_UP = 1;
	const int FLAP_DOWN = 2;
	const int FLAP_EQUAL = 0;

	float time;
	float speed = 0.2f;
	bool blocked;

	float lenght; //tempo de duracao da animacao dos flanps

	Animation animAirplane;

	public string animationName; //nome da animacao do clip de flap

	void Start () 
	{
		flapToBe = flap;

		animAirplane = gameObject.GetComponentInChildren<Animation> ();

		qtde = 10;

		Invoke ("initFlap", 1f);
	}

	void initFlap()
	{
		lenght = animAirplane[animationName].length / speed;
		InvokeRepeating ("animarFlaps", 0.1f, 0.1f);
	}

	void animarFlaps()
	{
		if (TGAircraft.aircraft == null)
			return;
		
		ctd++;

		int state = FLAP_EQUAL;

		flapToBe = TGAircraft.aircraft.IAS < 60 ? 0 : (int)(TGAircraft.aircraft.airplaneController.inputElevator * 10);
		flapToBe = flapToBe != 0 && flapToBe < 5 ? 5 : flapToBe;

		//determinar se vai pra cima ou pra baixo
		if (flapToBe != flap && !blocked) 
		{
			if (flapToBe > flap)
				state = FLAP_UP;
			else if (flapToBe < flap)
				state = FLAP_DOWN;

			if (state != FLAP_EQUAL)
			{
				blocked = true;

				int oflap = flap;

				//faz a atualizacao logica do flap
				if(state == FLAP_UP)
					flap = flap + 1 >= qtde ? flap : flap + 1;
				else
					flap = flap - 1 <= 0 ? 0 : flap - 1;

				float targetTime = flap * (1f / (qtde - 1));

				CancelInvoke ("pararFlap");
				Invoke ("pararFlap", Mathf.Abs(time - targetTime) * lenght);

				/**	carregar os valores de inicio e fim pra fazer a animacao. Como o player nao esta na mesma taxa de fps desta animacao, o tempo de pausa em F inicial e final estao "trocados"	**/
				animAirplane[animationName].normalizedTime = oflap == 0 ? 0 : oflap == (qtde - 1) ? 1 : time;

				if (state == FLAP_UP)
					animAirplane[animationName].speed = speed;
				else
					animAirplane[animationName].speed = -speed;	
				
				animAirplane.Play (animationName);
			}
		}
	}

	public void pararFlap()
	{
		time = animAirplane[animationName].normalizedTime;
		animAirplane.Stop (animationName);
		blocked = false;
	}
}
