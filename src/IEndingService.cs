/*
 * Contract for finishing runs and loading endings from a cinematic configuration; both calls take
 * a useTransition flag that defaults to true.
 */
using System;

public interface IEndingService
{
	EndingCinematicConfiguration CinematicConfiguration { get; }
	void FinalizeRun( float runTime, EndingCinematicConfiguration configuration, bool useTransition = true );
	void LoadEnding( EndingCinematicConfiguration configuration, bool useTransition = true, Action onTransitionEnded = null);
}
