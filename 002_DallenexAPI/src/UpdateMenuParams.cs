using System;

/// <summary>
/// Opens "UpdateMenu"; finishedFunc runs when the outfit update is done.
/// </summary>
public class UpdateMenuParams : Window2Params
{
	public Action finishedFunc;
}
