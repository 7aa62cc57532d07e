using UnityEngine;
/// <summary>
/// Components in the scene register here so static code can start coroutines on them.
/// </summary>
public class IEnumeratorHelper : MonoBehaviour
{
    public static IEnumeratorHelper Instance = null;

    // Use this for initialization
    void Awake()
    {
        // The last instance to wake wins; Instance stays null until some Awake runs.
        Instance = this;
    }
}
