/*
 * Gives each subclass one static Instance set in Awake. A later copy destroys its own GameObject,
 * and root objects are kept across scene loads.
 */
using UnityEngine;


public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T instance;

    public static T Instance {
        get 
        { 
        return instance;
        }
        }
    private void Awake()
    {
        if (instance != null && gameObject != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = (T)this;
        }




        // DontDestroyOnLoad works only on root objects, hence the parent check.
        if (!gameObject.transform.parent)
        {
            DontDestroyOnLoad(gameObject);
        }




    }


}
