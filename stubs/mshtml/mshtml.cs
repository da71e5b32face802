// Stand-in for IE's DOM interop library (mshtml): there is no IE and no COM here, so these are
// plain interfaces with only the members the project's code calls. csExWB's stand-in implements them.
namespace mshtml
{
    public interface IHTMLElement
    {
        string innerHTML { get; set; }
        void click();
        void insertAdjacentHTML(string where, string html);
    }

    public interface IHTMLInputElement
    {
        string value { get; set; }
    }

    public interface HTMLInputElement : IHTMLElement, IHTMLInputElement
    {
    }

    public interface IHTMLFramesCollection2
    {
        int length { get; }
        object item(ref object pvarIndex);
    }

    public interface IHTMLDocument2
    {
        string cookie { get; set; }
        string url { get; }
        IHTMLElement body { get; }
        IHTMLFramesCollection2 frames { get; }
    }

    public interface IHTMLDocument3
    {
        IHTMLElement getElementById(string v);
    }

    public interface IHTMLWindow2
    {
        IHTMLDocument2 document { get; }
    }
}
