// Stand-in for the PDF service: the little DER reading GetSignature needs from a CMS SignedData.
package com.so.pdfService;

/** Reads DER elements: offsets of content and end, and object identifiers. */
final class Der {
    private Der() {
    }

    /** The offset where the content of the element at p starts. */
    static int start(byte[] der, int p) {
        int first = der[p + 1] & 0xff;
        return p + 2 + (first > 0x80 ? first - 0x80 : 0);
    }

    /** The offset just after the element at p; the end of the data for an indefinite length. */
    static int end(byte[] der, int p) {
        int first = der[p + 1] & 0xff, length = first;
        if (first == 0x80)
            return der.length;
        if (first > 0x80) {
            length = 0;
            for (int i = 0; i < first - 0x80; i++)
                length = (length << 8) | (der[p + 2 + i] & 0xff);
        }
        return start(der, p) + length;
    }

    /**
     * The first digest algorithm of a ContentInfo with SignedData, as a dotted OID:
     * ContentInfo { contentType, [0] SignedData { version, digestAlgorithms SET { AlgorithmIdentifier { OID ...
     */
    static String digestAlgorithm(byte[] cms) {
        int content = end(cms, start(cms, 0));
        int signedData = start(cms, content);
        int digestAlgorithms = end(cms, start(cms, signedData));
        int oid = start(cms, start(cms, digestAlgorithms));
        StringBuilder dotted = new StringBuilder();
        long value = 0;
        for (int i = start(cms, oid); i < end(cms, oid); i++) {
            value = (value << 7) | (cms[i] & 0x7f);
            if ((cms[i] & 0x80) != 0)
                continue;
            if (dotted.length() == 0)
                dotted.append(Math.min(value / 40, 2)).append('.').append(value - 40 * Math.min(value / 40, 2));
            else
                dotted.append('.').append(value);
            value = 0;
        }
        return dotted.toString();
    }
}
