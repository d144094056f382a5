// Stand-in for the rest of the Nuggeta SDK's namespaces. NuggetaManager.cs imports these
// namespaces, and a namespace exists for the compiler only when it holds a type. They hold nothing
// the game uses, so each gets an empty internal marker. (com.nuggeta, com.nuggeta.impl.network and
// its protocol and requester namespaces exist through the namespaces below them.)
namespace com.nuggeta.impl.converter.xson { internal static class NamespaceMarker { } }
namespace com.nuggeta.impl.converter.raw { internal static class NamespaceMarker { } }
namespace com.nuggeta.impl.network.protocol.sun { internal static class NamespaceMarker { } }
namespace com.nuggeta.impl.network.requester.tcp { internal static class NamespaceMarker { } }
namespace com.nuggeta.impl.network.requester.udp { internal static class NamespaceMarker { } }
namespace com.nuggeta.ngdl.nobjects.request { internal static class NamespaceMarker { } }
namespace com.nuggeta.ngdl.utils { internal static class NamespaceMarker { } }
namespace com.nuggeta.exceptions { internal static class NamespaceMarker { } }
