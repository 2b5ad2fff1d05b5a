/// <summary>
/// Void-returning callback delegates overloaded by arity, taking from zero to four typed arguments.
/// </summary>
public delegate void MyAction();
public delegate void MyAction<T1>(T1 t1);
public delegate void MyAction<T1, T2>(T1 t1, T2 t2);
public delegate void MyAction<T1, T2, T3>(T1 t1, T2 t2, T3 t3);
public delegate void MyAction<T1, T2, T3, T4>(T1 t1, T2 t2, T3 t3, T4 t4);
