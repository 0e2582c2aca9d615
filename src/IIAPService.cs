/*
 * Contract for in-app purchases: initialize with a connection-result callback, and buy the full
 * game with a bool callback.
 */
using System;

public interface IIAPService
{
	bool Available { get; }
	bool HasFullGame { get; }
	void Initialize( Action< IAPConnectionResult > onComplete );
	void PurchaseFullGame( Action< bool > onComplete );
}
