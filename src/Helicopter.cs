using UnityEngine;

public class Helicopter : MonoBehaviour
{
    public ChopperController chopper;
    public float inputAileron = 0;
    public float inputRudder = 0;
    public float inputNose = 0;

    // Use this for initialization
    void Start ()
    {
        InvokeRepeating("getChopper", 0.1f, 0.1f);
    }

    // Update is called once per frame
    void Update ()
    {
        if (chopper != null)
        {
            chopper.pitchInput = inputNose;
            chopper.rollInput = inputAileron;
            chopper.yawInput = inputRudder;
        }
    }

    // Método para dar um delay no sistema para procurar o ChopperController no objeto
    public void getChopper()
    {        
        chopper = GetComponent<ChopperController>();
        if (chopper != null) CancelInvoke("getChopper");        
    }

    /// <summary>
    /// Retorna a Velocidade da Aeronave em Movimento Horizontal em "m/s".
    /// </summary>
    public float GetAirspeed()
    {
        return (chopper != null && chopper.myBody != null ? new Vector3(chopper.myBody.velocity.x, 0, chopper.myBody.velocity.z).magnitude : 0);
    }

    public void setThrottle(float value)
    {if (chopper != null) chopper.motorInputNext = value;}

    /// <summary>
    /// Bizu temporário: dá a altitude a partir da altura em Y da Aeronave.
    /// </summary>
    public float getAltitude()
    {return transform.position.y; }

    public float GetRateOfClimbFPM()
    {
        if (chopper != null && chopper.myBody != null)
        {
            float value = chopper.myBody.velocity.y;
            value *= ConversionsHelicopter.MetersToFeet;
            value *= 60;
            return value;
        }

        return 0;
    }
}

public class ConversionsHelicopter
{
    public static float MeterPerSecondToKnots = 1.94f;
    public static float MetersToFeet = 3.28f;
}
