using UnityEngine;

public class TGGearSusp : MonoBehaviour
{
    public TGNovaWheel[] wheels;
    public TGAircraft aircraft;//referencia para a classe que representa o aviao em si
    public bool isFrontWheel;
    public Transform dummieMovement;
    private Transform firstPivot;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i].suspensao = transform;
            wheels[i].dummie = dummieMovement;
            wheels[i].isFrontWheel = isFrontWheel;
            wheels[i].GetComponentInChildren<TGSuspensionManager>().Initialize();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
