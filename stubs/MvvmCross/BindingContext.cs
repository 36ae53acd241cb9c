// Stand-in for MvvmCross.Binding.BindingContext: the code only imports the namespace.
namespace MvvmCross.Binding.BindingContext { }
