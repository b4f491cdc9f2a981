using System;
using System.Collections.Generic;

/// <summary>
/// One step of a sequence: runs Target with Sender and Data.
/// </summary>
public class ActionParametered
{
    public object                       Sender      { get; private set; }
    public IActionParametered           Target      { get; private set; }
    public object                       Data        { get; private set; }

    public ActionParametered(object sender, IActionParametered target, object data = null)
    {
        Sender                          = sender;
        Target                          = target;
        Data                            = data;
    }

    /// <summary>
    /// Runs the action at once, outside any sequencer, with no callback.
    /// </summary>
    public void DoIt()
    {
        DoIt(null);
    }

    public virtual void DoIt(Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        Target.DoIt(Sender, Data, onFinish);
    }

    public virtual void StopAction()
    {
        Target.StopAction();
    }
}
