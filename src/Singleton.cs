/*
 * Gives each subclass T one shared instance. The Instance getter returns a component it finds or
 * one it creates. Awake adopts the first instance that wakes, and Init runs once per adoption.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static bool _initialized = false;

    /** Property to assure singleton, if there is no instance it will allocate one */
    public static T Instance
    {
        get
        {
            if ( _instance == null ) 
            {
		        // get it just in case
		        _instance = FindObjectOfType( typeof( T ) ) as T;
		        if ( _instance == null )
		        {
					// Set before AddComponent, so the new component's Awake skips Init and the
					// call just below runs it once instead.
					_initialized = true;
					
					_instance = new GameObject( "_" + typeof( T ).ToString() ).AddComponent< T >();
					
					
					_instance.Init();
					
					
					Debug.Log(typeof( T ).ToString() + ".Init()");
		        }
            }

            return _instance;
        }
    }

    private void Awake()
    {
        if ( !Singleton<T>._initialized )
        {
			Singleton<T>._initialized = true;
			
			Singleton<T>._instance = this as T;
			
			
			Init();
	    	Debug.Log(typeof( T ).ToString() + ".Init( )");
        }
    }

    public virtual void Init() 
    {
    }

    private void OnApplicationQuit()
    {
        if ( _instance != null )
        {
			Destroy( _instance.gameObject );
			_instance = null; 
			
		}
		
		
    }
        
    private void OnDestroy()
    {
        // Only the adopted instance clears the flag, which lets a later object take over in its
        // Awake.
        if ( _instance == this )
        {
			_initialized = false;
        }
    }
    
    /** The instance of this singleton */
    private static T _instance;
}
