/*
 * Loads the scene at build index 0 when Reeee is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class REee : MonoBehaviour
{
    # region 蒿蒿瓦瓦嗆
    void Reeee()
    {
        SceneManager.LoadScene(0);
    }
    #endregion

}
