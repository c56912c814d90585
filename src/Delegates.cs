using UnityEngine;

//Simple function delegate.
public delegate void FixedEggUpdate();

//Simple function delegate returning a bool value.
public delegate bool GetBool();

//Simple function delegate returning a float value.
public delegate float GetFloat();

//General purpose delegate that sets a float value.
public delegate void SetFloat( float a_Value );

//General purpose delegate that sets bool values.
//
//Typically useful with things such as GameObject::SetActive(bool value);
public delegate void SetBool( bool a_Value );

// Start-up job.
public delegate void StartupJob();

// Dynamic transition delegate definition.
// From = Start value for transition (t = 0.0d).
// To = End value for transition (t = 1.0d).
// Value = A value between 0.0d and 1.0d.
public delegate float TransitionDelegate( float a_From, float a_To, float a_Value );
