using System;
using System.Collections.Generic;

/// <summary>
/// Something an ActionParametered can run. onFinish may be null; when given, the target calls it
/// once the action is done (a non-null first argument is queued next, the bool aborting what was
/// queued before).
/// </summary>
public interface IActionParametered
{
    void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish);

    void StopAction();
}
