/*
 * Contract for a life counter: Current and Has report the count, Next gives a countdown, and
 * OnChanged reports updates. SpoofedLife is settable apart from the real count, and
 * MatchSpoofWithReal brings the two together. Synchronize, Decrease and ClaimExtraLife report back
 * through callbacks.
 */
using System;

public interface ILifeService
{
    event Action< LifeData > OnChanged;
    int SpoofedLife { get; set; }

    bool              Available  { get; }
    LifeMetadata      Metadata   { get; }
    Countdown         Next       { get; }
    int               Current    { get; }
    bool              Has        { get; }
    
    void MatchSpoofWithReal();
    void Synchronize( Action OnSuccess = null , Action< Exception > OnFail = null );    
    void Decrease( Action OnConfirmed = null, Action< Exception > OnFail = null );
    void ClaimExtraLife( Action OnConfirmed = null );
}
