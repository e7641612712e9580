using UnityEngine;

public class Lighting : MonoBehaviour
{

    public Material[] Skybox;

    // Start is called before the first frame update
    void Start()
    {
        // Needs at least one material assigned; an empty array throws here.
        RenderSettings.skybox = this.Skybox[0];
    }

    // Update is called once per frame
    void Update()
    {
    }
}
