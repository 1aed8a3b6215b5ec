/*
 * Shows a translated random tip, res_tip_01 through res_tip_09; Range excludes 10.
 */
using UnityEngine;

public class Tips : MonoBehaviour {

    void Start() {

        GetComponent<UILabel>().text = "res_tip_" + UnityEngine.Random.Range(1,10).ToString("D2");
        GetComponent<UILabelTranslation>().Translate();
    }
    
}
