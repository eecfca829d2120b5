/// <summary>
/// Reports whether a Facebook call succeeded, along with the SDK's raw result object.
/// </summary>
public delegate void FacebookCallback(bool success, object result);
