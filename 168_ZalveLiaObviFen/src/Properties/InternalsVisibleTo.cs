// The ObviFen model (068) reads this part's internal members (the automatic password of
// Isa5PasswordEncryption), as one assembly with it.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ZalveLiaObviFen")]
