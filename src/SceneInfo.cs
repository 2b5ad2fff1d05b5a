/*
 * Holds a scene's file name, a type and an optional parameter, all settable after construction.
 */
using System;

public class SceneInfo 
{
	public SceneInfo(string fileName, Type sceneType, object parameter)
	{
		FileName = fileName;
		SceneType = sceneType;
		Parameter = parameter;
	}
	
	public string FileName {
		get;
		set;
	}
	
	public Type SceneType {
		get;
		set;
	} 
	
	public object Parameter {
		get;
		set;
	}
	

}
