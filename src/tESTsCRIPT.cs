using UnityEngine;
using TMPro;

public class tESTsCRIPT : MonoBehaviour
{
    public TextMeshProUGUI textt;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        textt.text = Time.timeScale.ToString();
    }
}
