// Stand-in for Prime31 plug-ins (StoreKit/IAB, Etcetera): imported by the game but nothing of it is used, so only the namespace.
namespace Prime31 { }
