// Summary:
//     Represents any method that accepts four arguments, the last one by reference, and returns a result.
//
// Parameters:
//   arg1:
//     The first argument of the method that this delegate encapsulates.
//
//   arg2:
//     The second argument of the method that this delegate encapsulates.
//
//   arg3:
//     The third argument of the method that this delegate encapsulates.
//
//   arg4:
//     The fourth argument of the method that this delegate encapsulates.
//
// Returns:
//     The return value of the method that this delegate encapsulates.
//
internal delegate TResult RefArgumentHandler<T1, T2, T3, T4, TResult>(T1 arg1, T2 arg2, T3 arg3, ref T4 arg4);
