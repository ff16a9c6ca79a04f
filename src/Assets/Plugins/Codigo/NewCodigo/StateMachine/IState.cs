/// <summary>
/// Contract of four parameterless void methods that every implementing state must provide.
/// </summary>
public interface IState
{
    void UpdateState();

    void LateUpdateState();

    void Entrada();

    void Salida();
}
