using UnityEngine;

[ExecuteInEditMode()]
public class Script_Sol_Resize : MonoBehaviour {

// De quelque facon je cherche un moyen d eviter des ecarts entre les score de texture
    private Material mat;
    public float scaleFactor = 5;

   

    // Use this for initialization
    void Start () {
		
        // Tiles the texture to the X and Z scale. Scale (2,1,4) with factor 5 gives a 10 by 20
        // tiling.
        GetComponent<Renderer>().material.mainTextureScale = new Vector2(transform.localScale.x * scaleFactor, transform.localScale.z * scaleFactor);
    }
	
	// Update is called once per frame
	void Update () {

      // Non obligatoire
        if (transform.hasChanged && Application.isEditor && !Application.isPlaying)
        {
            GetComponent<Renderer>().material.mainTextureScale = new Vector2(transform.localScale.x * scaleFactor, transform.localScale.z * scaleFactor);
            // Cleared so the tiling is only recomputed after the next transform change.
            transform.hasChanged = false;
        }
    }
}
