/*
 * Start stores the completion callback and runs Process. Until Complete is called, the queue
 * starts nothing else.
 */
using System;
public abstract class SaveDataQueueItemBase
{
    private Action _onComplete;

    protected abstract void Process();
    
    public void Start(Action onComplete) {
        _onComplete = onComplete;
        Process();
    }

    protected void Complete() {
        _onComplete();
    }
}
