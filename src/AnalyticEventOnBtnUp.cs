using System.Collections.Generic;

public static class AnalyticEventOnBtnUp
{
    /// <summary>
    /// Parameters sent with every analytics event.
    /// </summary>
    public static Dictionary<string, object> dictionryForAnalityc = new Dictionary<string, object>();
}
