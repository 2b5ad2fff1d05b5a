/// <summary>
/// Value-returning delegates taking zero to three arguments; the out modifier makes the result type
/// covariant.
/// </summary>
public delegate R MyFunc<out R>();
public delegate R MyFunc<T1, out R>(T1 t1);
public delegate R MyFunc<T1, T2, out R>(T1 t1, T2 t2);
public delegate R MyFunc<T1, T2, T3, out R>(T1 t1, T2 t2, T3 t3);
