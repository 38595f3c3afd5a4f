namespace UiPath.Studio.DataBaseServer.Shared;

/// <summary>A model a query returns, taken out as the type the caller reads it by.</summary>
public sealed class ModelWrapper
{
    private readonly object _model;

    public ModelWrapper(object model)
    {
        _model = model;
    }

    public T Unwrap<T>() where T : class => _model as T;
}
