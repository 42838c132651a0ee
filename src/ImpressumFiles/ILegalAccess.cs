/*
 * Extends the web service update contract with getters for three Legal texts and a method that
 * saves a list of them.
 */
using System.Collections.Generic;
namespace VKalkulator.ImpressumFiles
{
    public interface ILegalAccess : IFragenkatalogUpdateAccessBase
    {
        Legal GetDatenschutz();
        Legal GetImpressum();
        Legal GetAgb();
        void SaveLegal(List<Legal> legalTexts);
    }
}
