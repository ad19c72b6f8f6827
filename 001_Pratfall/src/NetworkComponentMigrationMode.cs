/// <summary>
/// Migration mode: change the component's owner to the server, or destroy it.
/// </summary>
public enum NetworkComponentMigrationMode
{
	ChangeOwnerToServer = 0,
	Destroy             = 1,
}
