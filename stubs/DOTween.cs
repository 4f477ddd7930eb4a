// Stand-in for DOTween: the scripts import its namespace and use nothing in it.
namespace DG.Tweening { }
