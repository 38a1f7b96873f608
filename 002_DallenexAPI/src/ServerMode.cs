/// <summary>
/// Server targets Local, Dev or Server, with Local as the default value.
/// </summary>
public enum ServerMode {
	Local,
	Dev,
	Server
}
