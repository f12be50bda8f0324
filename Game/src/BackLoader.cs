/*
 * Holds a deferred callback and the argument list it receives.
 */
using System.Collections;
using Robot;
using Common;

public delegate void BackLoaderFunc(ArrayList dataList);
public class BackLoader{
	public ArrayList dataList;
	public BackLoaderFunc func;
}
