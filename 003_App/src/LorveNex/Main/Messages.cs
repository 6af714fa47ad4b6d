namespace LorveNex.Main;

// Messages posted to the web panel. PalettePanel.PostMessage serialises them to JSON, so each
// property is named as the field the page reads, in the same lower case as the anonymous messages
// posted beside them.

internal sealed class TaskRequest<T1, T2, T3, T4>
{
    public TaskRequest(T1 type, T2 task, T3 work, T4 title) { this.type = type; this.task = task; this.work = work; this.title = title; }
    public T1 type { get; }
    public T2 task { get; }
    public T3 work { get; }
    public T4 title { get; }
}

internal sealed class Notice<T>
{
    public Notice(T type) { this.type = type; }
    public T type { get; }
}

internal sealed class ResultMessage<T1, T2, T3>
{
    public ResultMessage(T1 type, T2 msg, T3 pending) { this.type = type; this.msg = msg; this.pending = pending; }
    public T1 type { get; }
    public T2 msg { get; }
    public T3 pending { get; }
}

internal sealed class CountMessage<T1, T2, T3, T4>
{
    public CountMessage(T1 type, T2 ok, T3 count, T4 msg) { this.type = type; this.ok = ok; this.count = count; this.msg = msg; }
    public T1 type { get; }
    public T2 ok { get; }
    public T3 count { get; }
    public T4 msg { get; }
}

internal sealed class PathMessage<T1, T2>
{
    public PathMessage(T1 type, T2 msg) { this.type = type; this.msg = msg; }
    public T1 type { get; }
    public T2 msg { get; }
}
