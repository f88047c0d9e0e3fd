using UnityEngine;
using UnityEngine.UI;

public class TGFuelBar : MonoBehaviour {

	public RectTransform switchImage;
	public RectTransform fuelLeft;
	public RectTransform fuelRight;

	private float firstWidthFuel;
	private float qtdeFuelLeft;
	private float qtdeFuelRight;
	private const int SWICTH_CENTER = 0;
	private const int SWICTH_LEFT = 1;
	private const int SWICTH_RIGHT = 2;

	private bool transferFuel;
	private bool releaseFuel;
	private int swithPosition;
	private int ctd;
	// Use this for initialization
	void Start () {
		firstWidthFuel = fuelLeft.sizeDelta.x;
		qtdeFuelLeft = 100f;
		qtdeFuelRight = 100f;
		updateFuelBar ();

		InvokeRepeating ("spendFuel", 60, 60);
	}

	// Metodo executado a cada 60 segundos, consome 1% de cada tanque sem baixar de 2%
	void spendFuel(){
		qtdeFuelLeft = qtdeFuelLeft - 1 < 2? 2 : qtdeFuelLeft - 1;
		qtdeFuelRight = qtdeFuelRight - 1 < 2? 2 : qtdeFuelRight - 1;
		updateFuelBar ();
	}

	// Atualiza visual
	void updateFuelBar(){
		fuelLeft.sizeDelta = new Vector2(firstWidthFuel * (qtdeFuelLeft / 100) , fuelLeft.sizeDelta.y);
		fuelRight.sizeDelta = new Vector2(firstWidthFuel * (qtdeFuelRight / 100), fuelRight.sizeDelta.y);
	}

	/*
	 * Chama so ao clicar no switch dos tanques
	 * Obtem a rotacao atual da imagem do switch, faz a devida analize recebendo o lado onde clicou e / ou o terceiro valor possivel
	 * Converte angulos acima de 180 para negativos na variavel "a" e calcula a nova posição do botão
	 * Envia variavel "posição" para as condicoes de transferencia / liberacao de combustivel
	 * Envia a rotação correta para a imagem
	 */
	public void onClickSwitch(bool isRight){
		HUDClickSound.playClickSound ();
		int a = (int)switchImage.localEulerAngles.z;
		a = a > 180? a - 360 : a;

		if (isRight) {
			a = a == 45? 0 : a == 0? -45 : -45;
		} else {
			a = a == -45? 0 : a == 0? 45 : 45;
		}

		swithPosition = a == -45? SWICTH_RIGHT : a == 0? SWICTH_CENTER : SWICTH_LEFT;

		switchImage.localEulerAngles = new Vector3 (0, 0, a); 
	}


	/*
	 * Cada 5 ciclos de fixedTime a aeronave reordena o combustivel dos tanques
	 * Ela eh condicionada pela variavel "transferFuel" setada na bomba verde de combustivel
	 * Caso a variavel estiver seta - ela verifica o angulação do switch e faz a troca de combustivel até os tanques estarem iguais
  	*/
	void FixedUpdate () {
		ctd++;
		if(transferFuel && ctd % 5 == 0){
			switch (swithPosition) {
			case SWICTH_LEFT:
				if (qtdeFuelLeft < 100 && qtdeFuelRight > 2) {
					qtdeFuelRight--;
					qtdeFuelLeft++;
				}
				break;
			case SWICTH_RIGHT:
				if (qtdeFuelRight < 100 && qtdeFuelLeft > 2) {
					qtdeFuelRight++;
					qtdeFuelLeft--;
				}
				break;
			case SWICTH_CENTER:
				if (qtdeFuelRight != qtdeFuelLeft) {
					if (qtdeFuelRight < qtdeFuelLeft) {
						qtdeFuelRight++;
						qtdeFuelLeft--;
					} else {
						qtdeFuelRight--;
						qtdeFuelLeft++;
					}
				}
				break;
			}
			updateFuelBar ();
		}

		/*
		 * Cada 5 ciclos de fixedTime libera combustivel da aeronave caso outros ifs verifiquem que isso eh possivel
		 * Ela eh condicionada pela variavel "releaseFuel" setada na bomba vermelha de combustivel
		 * Caso a variavel estiver seta - ela verifica o angulação do switch liberando combustivel caso o fluidos esteja a mais de 2%
   		*/

		if(releaseFuel && ctd % 5 == 0){
			switch (swithPosition) {
			case SWICTH_LEFT:
				if (qtdeFuelLeft > 2) {
					qtdeFuelLeft--;
				}
				break;
			case SWICTH_RIGHT:
				if (qtdeFuelRight > 2) {
					qtdeFuelRight--;
				}
				break;
			case SWICTH_CENTER:
				if (qtdeFuelRight > 2) {
					qtdeFuelRight--;
				}
				if (qtdeFuelLeft > 2) {
					qtdeFuelLeft--;
				}
				break;
			}
			updateFuelBar ();
		}
	}

	#region PUSH BUTTONS
	/*
	 * Metodos para verificar o estado das teclas
	 * Fazem o controle das variaveis releaseFuel/transferFuel em suas devidas teclas
	 */
	public void onClickOnStarted(){
		HUDClickSound.playClickSound ();
		transferFuel = true;
	}

	public void onClickOnEnded(){
		transferFuel = false;
		releaseFuel = false;
	}

	public void onClickOutStarted(){
		releaseFuel = true;
	}
	#endregion
}
