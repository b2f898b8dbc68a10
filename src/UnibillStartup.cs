/*
 * Starts the Unibill store once and logs how its initialization ended; the first instance is kept
 * across scenes and later copies destroy themselves.
 */
using UnityEngine;

public class UnibillStartup : MonoBehaviour 
{
    static UnibillStartup instance = null;
    private bool initializing;
	
    protected void Start()
    {
		// Subscribed before the duplicate check, so copies that destroy themselves drop the
		// handler again in OnDestroy.
		Unibiller.onBillerReady += OnStoreInitialized;
			
        // start Unibill
		if(!Unibiller.Initialised && !this.initializing)
		{
            initializing = true;
			Debug.Log("Unibill: Initializing Unibill with all available products...");
			Unibiller.Initialise(null);
		}
		
        
		if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad (this);
        }
        else
        {
            Destroy (this.gameObject);
        }
    }
    
    protected void OnDestroy()
    {
        Unibiller.onBillerReady -= OnStoreInitialized;
    }
    
    protected void OnStoreInitialized(UnibillState state)
    {
        if (state == UnibillState.SUCCESS)
        {
            Debug.Log("Unibill: Unibill initialized successfully!");
        }
        else if (state == UnibillState.SUCCESS_WITH_ERRORS)
        {
            Debug.LogWarning("Unibill: Unibill initialized with some errors!");
        }
        else
        {
            Debug.LogError("Unibill: Failed to initialize Unibill!");
        }
        // Cleared whatever the outcome, including failure.
        initializing = false;

    }
}
