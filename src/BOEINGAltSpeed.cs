/*
 * Drives a Boeing-style flight display made of an inclinometer image that tilts and slides,
 * scrolling speed and altitude tapes with numeric readouts, and trend bars for speed, altitude and
 * heading. aircraftOnScene caches images, sizes and the aircraft rigidbody, then starts two
 * repeating 0.1 s calls. findAcelerations eases three trend percents toward clamped per-tick
 * changes. atualizarSpeed reads those percents while it redraws the tapes and bars. Update runs
 * the setup if it has not happened yet, then moves the inclinometer every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BOEINGAltSpeed : TGAircraftDependency 
{
	/// <summary>
	/// Tick objects of the speed tape. The loop in atualizarSpeed indexes these, labelSpeed and
	/// both altitude arrays with the same index, so all of them need at least labelSpeed.Length
	/// entries.
	/// </summary>
	public RectTransform[] labelSpeedTraco;
	public UIBitmapFont[] labelSpeed;
	UnityEngine.UI.Image[] labelSpeedTracoImagem;

	public RectTransform[] labelAltitudeTraco;
	public UIBitmapFont[] labelAltitude;
	UnityEngine.UI.Image[] labelAltitudeTracoImagem;

	public UIBitmapFont altimeter; //texto que mostra a altitude em m na caixinha
	public UIBitmapFont speed; //texto que mostra a velocidade na caixinha

	public RectTransform imageInclinometer; //imagem do inclinometro, que mexe conforme a rotacao/posicao da bola dentro do inclinometro

	Vector3 desloc;
	int ctdSpeed;
	int ctdAltitude;
	Vector3 startRotation;
	Vector3 startPosition;
	Vector3 newRotation;
	Vector3 newPosition;
	float maxDeslocY;

	/// <summary>
	/// x is the y of the first speed tick and y is the y of the last, read at setup. Ticks of
	/// either tape outside this band are hidden.
	/// </summary>
	Vector2 minMaxTracoPosition = Vector2.zero;

	/// <summary>
	/// Divide each tick's raw change before it is clamped to -1..1, so a smaller divisor makes the
	/// trend bar saturate sooner. aircraftOnScene sets them by aircraft type.
	/// </summary>
	float divisorAltimetro = 1f;
	float divisorSpeedometer = 1f;

	public RectTransform altitudeLessZero;
	UnityEngine.UI.Image altitudeLessZeroImage;

	//tendencias
	public RectTransform tendencyAltimeter;
	public RectTransform tendencySpeedometer;

	public Image tendencyCompassLeft;
	public Image tendencyCompassRight;

	/// <summary>
	/// Full bar heights read at setup. Each refresh sets the bar height to this value times the
	/// absolute trend percent.
	/// </summary>
	float tendencyAltimeterMax;
	float tendencySpeedMax;
	Vector2 vectorAltimeter;
	Vector2 vectorSpeedometer;
	Rigidbody myBody;

	/// <summary>
	/// oldIAS keeps the previous tick's speed magnitude so findAcelerations can take a difference.
	/// The three percents stay within -1..1.
	/// </summary>
	float oldIAS, altimeterTendencyPercent, speedometerTendencyPercent;
	int ctd;

	float oldAngle;
	float compassTendencyPercent;


	//configurar os valores iniciais de rotacao e x,y das imagens
	bool started;
	/// <summary>
	/// Resets the inclinometer to the origin so the start pose is zero, and takes half its width as
	/// the largest vertical shift.
	/// </summary>
	public override void aircraftOnScene()
	{
		started = true;
		imageInclinometer.localPosition = Vector3.zero;
		imageInclinometer.localEulerAngles = Vector3.zero;
		startPosition = imageInclinometer.localPosition;
		startRotation = imageInclinometer.localEulerAngles;
		newRotation = startRotation;
		newPosition = startPosition;
		maxDeslocY = imageInclinometer.rect.width / 2;

		vectorAltimeter = tendencyAltimeter.sizeDelta;
		vectorSpeedometer = tendencySpeedometer.sizeDelta;
		tendencyAltimeterMax = tendencyAltimeter.sizeDelta.y;
		tendencySpeedMax = tendencySpeedometer.sizeDelta.y;

		labelSpeedTracoImagem = new UnityEngine.UI.Image[labelSpeedTraco.Length];
		for(int i =0;i < labelSpeedTraco.Length; i++)
		{
			labelSpeedTracoImagem [i] = labelSpeedTraco [i].GetComponent<UnityEngine.UI.Image> ();
		}

		labelAltitudeTracoImagem = new UnityEngine.UI.Image[labelAltitudeTraco.Length];
		for(int i =0;i < labelAltitudeTraco.Length; i++)
		{
			labelAltitudeTracoImagem [i] = labelAltitudeTraco [i].GetComponent<UnityEngine.UI.Image> ();
		}

		// Expects the first speed tick to be the lowest and the last to be the highest. With the
		// order reversed, the band test in atualizarSpeed would hide every tick.
		minMaxTracoPosition.x = labelSpeedTraco [0].anchoredPosition.y;
		minMaxTracoPosition.y = labelSpeedTraco [labelSpeedTraco.Length - 1].anchoredPosition.y;

		altitudeLessZeroImage = altitudeLessZero.GetComponent<UnityEngine.UI.Image> ();

		myBody = TGAircraftFacade.aircraftRigidBody;

		// Example: a vertical velocity of 10 per tick gives an altitude trend of 0.5 for Fighter
		// or Jato, and 1 for other types.
		if (TGAircraftFacade.aircraftType == TGAircraftFacade.AircraftPadrao.Fighter
		    || TGAircraftFacade.aircraftType == TGAircraftFacade.AircraftPadrao.Jato) 
		{
			divisorAltimetro = 20f;
			divisorSpeedometer = 0.5f;
		} 
		else 
		{
			divisorAltimetro = 10f;
			divisorSpeedometer = 0.5f;
		}

		// Clears earlier repeating calls so that a second aircraftOnScene does not double the
		// refresh rate.
		CancelInvoke();
		InvokeRepeating("atualizarSpeed", 0.1f, 0.1f);
		InvokeRepeating("findAcelerations", 0.1f, 0.1f);

	}

	/// <summary>
	/// Moves each trend percent 0.005 per tick toward its clamped target. At 0.1 s per tick, a full
	/// swing from 0 to 1 takes about 20 s. Example: a speed gain of 0.2 in one tick gives pagS 0.4.
	/// </summary>
	void findAcelerations()
	{
		float newIAS = TGAircraftFacade.magnitudeRigidBody;
		float deslocIAS = newIAS - oldIAS;

		ctd++;

		float deslocY = myBody.velocity.y;
		float deslocAngle = TGAircraftFacade.aircraftTransform.localEulerAngles.y - oldAngle;

		float pagS = deslocIAS / divisorSpeedometer;
		float pagA = deslocY / divisorAltimetro;
		float pagC = deslocAngle;

		pagS = TGAircraftFacade.clamp(pagS, -1,1);
		pagA = TGAircraftFacade.clamp(pagA, -1,1);
		pagC = TGAircraftFacade.clamp (pagC, -1, 1);

		float velT = 0.005f;

		speedometerTendencyPercent += speedometerTendencyPercent < pagS ? velT : -velT;
		altimeterTendencyPercent += altimeterTendencyPercent < pagA ? velT : -velT;
		compassTendencyPercent += compassTendencyPercent < pagC ? velT : -velT;

		// Snaps to the target once within 0.01, so the value does not jitter by ±0.005 around it.
		speedometerTendencyPercent = Mathf.Abs (speedometerTendencyPercent - pagS) < velT * 2 ? pagS : speedometerTendencyPercent;
		altimeterTendencyPercent = Mathf.Abs (altimeterTendencyPercent - pagA) < velT * 2 ? pagA : altimeterTendencyPercent;
		compassTendencyPercent = Mathf.Abs (compassTendencyPercent - pagC) < velT * 2 ? pagC : compassTendencyPercent;

		oldIAS = newIAS;
		// Stored after use, so the next tick measures the change in yaw over one interval.
		oldAngle = TGAircraftFacade.aircraftTransform.localEulerAngles.y;

	}

	//evento de update do incinomentro
	void Update()
	{
		if (!started) 
		{
			aircraftOnScene ();
		}

		// Skips drawing until the rigidbody has been found.
		if (myBody == null)
			return;
	
		updateInclinometer ();
	}

	/// <summary>
	/// Roll turns the image. Pitch, mapped to -180..180 and then scaled, moves it vertically.
	/// Example: a pitch of 10° gives 10/180*5 ≈ 0.278, so y ≈ 0.278 × maxDeslocY. A pitch of 350°
	/// gives -0.278.
	/// </summary>
	void updateInclinometer()
	{
		//movimentar a imagem de rotacao dependendo do valor do eixo Z
		newRotation.z = startRotation.z - TGAircraftFacade.aircraftTransform.localEulerAngles.z;

		//movimentar a imagem de posicao dependendo da rotacao do X. Se a rotacao for positiva mover em ordem decrescente, se for negativa ordem crescente
		newPosition.y = startPosition.y;
		float valPositionY = TGAircraftFacade.aircraftTransform.localEulerAngles.x;
		valPositionY = valPositionY > 180 ? valPositionY - 360 : valPositionY;
		//varia apenas entre -1 e 1
		valPositionY /= 180;

		valPositionY *= 5;
		//multiplica por 5 pra basicamente ter um "zoom" na animacao

		newPosition.y = maxDeslocY * valPositionY;

		imageInclinometer.localEulerAngles = newRotation;
		imageInclinometer.localPosition = newPosition;
	}
		
	//atualizar os textos de altitude e speed
	void atualizarSpeed()
	{
		// Truncates to whole units. The same ints drive both the text and the tape positions.
		ctdSpeed = (int)(TGAircraftFacade.IAS);
		ctdAltitude = (int)(TGAircraftFacade.altimeterAltitude);

		speed.text = string.Empty + ctdSpeed;

		// Altitude at or below zero is shown as 0.
		altimeter.text = string.Empty + (ctdAltitude <= 0?0:ctdAltitude);

		////agora calcular o desloc dos marcadores , para dar a ilusao de movimento/////
		float traco = 59.85f; //quantidade de deslocamento entre um traco e outro
		// Distance between adjacent tick objects, which are placed (i-2) × 119.7 apart.
		float totalSpaceTraco = traco * 2; //unidades que sao mostradas na tela

		// Every 50 altitude units move the tape 59.85, so one 100-unit label step equals one tick
		// spacing. Speed uses 10 units per 59.85, which makes one 20-unit step.
		float baseAltitude = ((float)ctdAltitude / 50) * traco;

		desloc.y = -(baseAltitude % 600) - (ctdAltitude >= 300 ? 300 : 0);

		float baseSpeed = ((float)ctdSpeed / 10) * traco;

		RectTransform zeroAltitudeTraco = null;

		for (int i = 0; i < labelSpeed.Length; i++) 
		{
			desloc = labelSpeedTraco [i].localPosition;
			// Example at speed 250: baseSpeed = 25 × 59.85 = 1496.25, and mod 119.7 gives 59.85.
			// Tick 2 sits at -59.85 and is labelled 240, so the centre reads 250.
			desloc.y = -(baseSpeed % totalSpaceTraco) + ((i - 2) * totalSpaceTraco);
			labelSpeedTraco [i].localPosition = desloc;

			labelSpeedTracoImagem [i].enabled = !(labelSpeedTraco [i].localPosition.y < minMaxTracoPosition.x || labelSpeedTraco [i].localPosition.y > minMaxTracoPosition.y);

			// Labels step by 20. Index 2 gets the speed rounded down to a multiple of 20.
			int valor = (i * 20) + ((ctdSpeed / 20) * 20) - 40;
			labelSpeed [i].text = labelSpeedTracoImagem [i].enabled ? string.Empty + valor : string.Empty;



			desloc = labelAltitudeTraco [i].localPosition;
			desloc.y = -(baseAltitude % totalSpaceTraco) + ((i - 2) * totalSpaceTraco);
			labelAltitudeTraco [i].localPosition = desloc;

			// Index 2 gets the altitude rounded down to 100. At altitude 1250 the offset matches
			// the speed example, and the centre reads 1250.
			int valor2 = (i * 100) + ((ctdAltitude/ 100) * 100) - 200;
			// Ticks whose value is zero or below are also hidden, so no 0 or negative altitude
			// labels appear.
			labelAltitudeTracoImagem [i].enabled = !(labelAltitudeTraco [i].localPosition.y < minMaxTracoPosition.x || labelAltitudeTraco [i].localPosition.y > minMaxTracoPosition.y || valor2 <= 0);
			labelAltitude [i].text = labelAltitudeTracoImagem [i].enabled ? (valor2 <= 0 ? string.Empty : string.Empty + valor2) : string.Empty;

			// Found only at low altitude, when one index computes exactly 0. The last such tick
			// wins.
			zeroAltitudeTraco = valor2 == 0 ? labelAltitudeTraco [i] : zeroAltitudeTraco; //valor 0 encontrado, usar essa linha dps para mostrar um troco indo pra baixo do zero
		}

		// Moves the below-zero band to the zero tick. A y of -300 gives fill 0, 0 gives 0.5 and
		// 300 gives 1. If no zero tick is found, the band stays where it last was.
		if (zeroAltitudeTraco != null) 
		{
			altitudeLessZero.anchoredPosition = zeroAltitudeTraco.anchoredPosition;
			float novoFillAmount = (altitudeLessZero.anchoredPosition.y + 300) / 600;
			altitudeLessZeroImage.fillAmount = novoFillAmount;
		}

		float novoAltimeter = Mathf.Abs(altimeterTendencyPercent);
		float novoSpeed = Mathf.Abs (speedometerTendencyPercent);
		float novoHead = Mathf.Abs (compassTendencyPercent);

		vectorAltimeter.y = tendencyAltimeterMax * novoAltimeter;
		vectorSpeedometer.y = tendencySpeedMax * novoSpeed;

		desloc = tendencyAltimeter.localEulerAngles;
		// A negative trend flips the bar 180° so that it points the other way.
		desloc.z = altimeterTendencyPercent < 0 ? 180 : 0;

		tendencyAltimeter.localEulerAngles = desloc;

		desloc = tendencySpeedometer.localEulerAngles;
		desloc.z = speedometerTendencyPercent < 0 ? 180 : 0;

		tendencySpeedometer.localEulerAngles = desloc;

		tendencyAltimeter.sizeDelta = vectorAltimeter;
		tendencySpeedometer.sizeDelta = vectorSpeedometer;
	

		// Only one side is filled: a negative heading trend fills the left image and empties the
		// right, and a positive one does the opposite.
		if (compassTendencyPercent < 0) 
		{
			tendencyCompassLeft.fillAmount = novoHead;
			tendencyCompassRight.fillAmount = 0;
		} 
		else 
		{
			tendencyCompassRight.fillAmount = novoHead;
			tendencyCompassLeft.fillAmount = 0;
		}
	}
}
