/*
 * Prints a picture from raw image bytes, scaled into a fixed box, with an optional centered
 * caption beneath it; DentalCrossImage reuses this unchanged and differs only in its XML root
 * name.
 */
using System.Xml.Serialization;
using iTextSharp.text;
using valvivex.import;

namespace EDokument.RichObjects
{
    /// <summary>
    /// Obrázek s popiskem (AppendixAddPicture nebo XML ImageInfo).
    /// </summary>
    [XmlRoot("ImageInfo")]
    public class ImageInfo : IRichObject
    {
        public string Caption;
        public byte[] ImageBytes;

        public virtual void AppendTo(IPdfAppender pdf)
        {
            Image image = Image.GetInstance(ImageBytes);
            // Keeps the aspect ratio inside 495 by 600 points: a 1000 by 500 image gets the factor
            // min(0.495, 1.2) and ends up 495 by 247.5.
            image.ScaleToFit(495, 600);
            pdf.Add(image);
            if (!string.IsNullOrEmpty(Caption))
            {
                Paragraph caption = new Paragraph(Caption, pdf.GetFont(FontMatcher.ConvertToITextStyle("I;")));
                caption.Alignment = Element.ALIGN_CENTER;
                pdf.Add(caption);
            }
        }
    }

    /// <summary>
    /// Obrázek zubního kříže.
    /// </summary>
    [XmlRoot("DentalCrossImage")]
    public class DentalCrossImage : ImageInfo
    {
    }
}
