/*
 * Contract that picks one participant and returns it as text through the given converter.
 */
using System;
using System.Collections.Generic;

public interface IRaffleMode
{
    string Pick<T>( List<T> participants, Func<T, string> toString );
}
