using System;

[Serializable]
public class EngineQuick_TmStats
{
}
