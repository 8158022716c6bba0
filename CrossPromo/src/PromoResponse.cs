/*
 * Shape of the promo server reply. ImageDataSize must equal the received image byte count for the
 * reply to be accepted.
 */
namespace CrossPromo
{
    public class PromoResponse
    {
        public byte[] ImageData { get; set; }
        public int ImageDataSize { get; set; }
        public int PromoId { get; set; }
        public string PromoText { get; set; }
        public string ButtonText { get; set; }
        public string PromoLink { get; set; }
    }
}
