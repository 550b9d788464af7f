/*
 * Base for per-store components. Every hook is an empty virtual, so a subclass overrides only what
 * its store supports, and the object survives scene loads. The state field records whether a
 * purchase or restore is in progress.
 */
using UnityEngine;


public abstract class NorvitiaPlatformMonobehavior : MonoBehaviour
{
	public enum PurchaseState {Purchasing, Restoring, Idle};

	public static string IAPString = "com.examplestudio.android.zombiesandtrains.";
	public PurchaseState state = PurchaseState.Idle;


	public void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public virtual void EnableIAPEvents() {}
	public virtual void DisableIAPEvents() {}
	public virtual void StartIAPurchase() {}
	public virtual void RestorePurchases() {}
	public virtual void ShowOSMessageBox(string title, string message) {}

	protected virtual void FinishPurchase() {}
	protected virtual void PurchaseSuccessful() {}
}
